using System;
using UnityEngine;

/// <summary>
/// One module's camera, scene root and interface; Show and Hide change state and notify only on an
/// actual transition.
/// </summary>
public class ModuleInstance
{
	public string Name { get; set; }

	public Camera Camera { get; set; }

	public GameObject Environment { get; set; }

	public GameObject UI { get; set; }

	public bool IsShowed { get; private set; }

	public event Action<ModuleInstance> OnModuleShowEvent;

	public event Action<ModuleInstance> OnModuleHideEvent;

	public event Action OnModuleShowUIEvent;

	public event Action OnModuleHideUIEvent;

	public void Show()
	{
		bool isShowed = this.IsShowed;
		// Repeated Show calls do nothing and raise no second event.
		if (!isShowed)
		{
			this.Environment.SetActive(true);
			this.IsShowed = true;
			Action<ModuleInstance> onModuleShowEvent = this.OnModuleShowEvent;
			bool flag = onModuleShowEvent != null;
			if (flag)
			{
				onModuleShowEvent(this);
			}
		}
	}

	public void Hide()
	{
		bool isShowed = this.IsShowed;
		if (isShowed)
		{
			this.Environment.SetActive(false);
			this.IsShowed = false;
			// Hiding the module also hides its interface, and listeners see the UI hide before the
			// module hide.
			this.HideUI();
			Action<ModuleInstance> onModuleHideEvent = this.OnModuleHideEvent;
			bool flag = onModuleHideEvent != null;
			if (flag)
			{
				onModuleHideEvent(this);
			}
		}
	}

	/// <summary>
	/// Toggles the scene root without changing IsShowed or raising events.
	/// </summary>
	public void HideEnvironment()
	{
		this.Environment.SetActive(false);
	}

	public void ShowEnvironment()
	{
		this.Environment.SetActive(true);
	}

	/// <summary>
	/// Only raises the event; showing or hiding the interface is left to listeners.
	/// </summary>
	public void HideUI()
	{
		Action onModuleHideUIEvent = this.OnModuleHideUIEvent;
		bool flag = onModuleHideUIEvent != null;
		if (flag)
		{
			onModuleHideUIEvent();
		}
	}

	public void ShowUI()
	{
		Action onModuleShowUIEvent = this.OnModuleShowUIEvent;
		bool flag = onModuleShowUIEvent != null;
		if (flag)
		{
			onModuleShowUIEvent();
		}
	}

	public override string ToString()
	{
		// Environment and UI must be set, or this throws.
		return string.Concat(new string[]
		{
			"Module Name: ",
			this.Name,
			"\nEnvironment: ",
			this.Environment.ToString(),
			"\nUI: ",
			this.UI.ToString()
		});
	}
}
