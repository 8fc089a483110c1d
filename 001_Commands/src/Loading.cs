using System.Collections.Generic;
using Commands;

using UnityEngine;

public abstract class Loading : MonoBehaviour
{
	
	[SerializeField]
	private string m_name;
	public string Name
	{
		get {return m_name;}
	}

	public bool IsLoading { get; private set; }

	public bool IsLoaded { get; private set; }

	/// <summary>
	/// From 0 to 1 while the module loads.
	/// </summary>
	public float Progress { get; protected set; }

	
	/// <summary>
	/// Scene settings assigned in the inspector.
	/// </summary>
	[SerializeField]
	protected List<SceneLoadingSettings> m_scenes;

	
    protected abstract void Run();
	
	/// <summary>
	/// onStart defaults to false.
	/// </summary>
	public void Load(bool onStart = false)
	{
		IsLoading = true;
		Progress = 0f;
		Run();
	}

	/// <summary>
	/// Run calls this when the module's loading has ended well.
	/// </summary>
	protected void NextLoading()
	{
		Progress = 1f;
		IsLoaded = true;
		IsLoading = false;
	}

	protected void LoadingFailed()
	{
		IsLoading = false;
	}

	/// <summary>
	/// Runs the module's loading command; the loading ends with it, well or not.
	/// </summary>
	protected void Execute(ICommand command)
	{
		command.Completed += (completedCommand, result) =>
		{
			if (result)
				NextLoading();
			else
				LoadingFailed();
		};
		command.Execute();
	}
}
