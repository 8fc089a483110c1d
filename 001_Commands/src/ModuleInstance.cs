/*
 * Holds one module's camera, environment object and UI object, and tracks whether the module is
 * shown. Show and Hide toggle the environment and IsShowed, and fire their events only when that
 * state actually changes. Hide also raises the hide-UI event before the module-hide event. The UI
 * events carry no sender and leave UI visibility to subscribers. ShowEnvironment and
 * HideEnvironment leave IsShowed and events untouched.
 */
using System;
using UnityEngine;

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
		if (!this.IsShowed)
		{
			this.Environment.SetActive(true);
			this.IsShowed = true;
			Action<ModuleInstance> onModuleShowEvent = this.OnModuleShowEvent;
			if (onModuleShowEvent != null)
			{
				onModuleShowEvent(this);
			}
		}
	}

	public void Hide()
	{
		if (this.IsShowed)
		{
			this.Environment.SetActive(false);
			this.IsShowed = false;
			this.HideUI();
			Action<ModuleInstance> onModuleHideEvent = this.OnModuleHideEvent;
			if (onModuleHideEvent != null)
			{
				onModuleHideEvent(this);
			}
		}
	}

	public void HideEnvironment()
	{
		this.Environment.SetActive(false);
	}

	public void ShowEnvironment()
	{
		this.Environment.SetActive(true);
	}

	public void HideUI()
	{
		Action onModuleHideUIEvent = this.OnModuleHideUIEvent;
		if (onModuleHideUIEvent != null)
		{
			onModuleHideUIEvent();
		}
	}

	public void ShowUI()
	{
		Action onModuleShowUIEvent = this.OnModuleShowUIEvent;
		if (onModuleShowUIEvent != null)
		{
			onModuleShowUIEvent();
		}
	}

	/// <summary>
	/// Calls ToString on Environment and UI, so both must be set.
	/// </summary>
	public override string ToString()
	{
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
