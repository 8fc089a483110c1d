using System.Collections.Generic;
using System.Linq;
using Commands;

using UnityEngine;
using UnityEngine.SceneManagement;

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
	/// From 0 to 1 while the module loads: a module with scenes takes the share of them loaded.
	/// </summary>
	public float Progress { get; protected set; }

	private bool m_commandEnded;

	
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
	/// Run calls this when the module's command has ended well; the module is loaded once its scenes are too.
	/// </summary>
	protected void NextLoading()
	{
		m_commandEnded = true;
	}

	private int LoadedScenes => m_scenes.Count(scene => SceneManager.GetSceneByName(scene.m_name).isLoaded);

	private void Update()
	{
		if (IsLoading && m_scenes != null && m_scenes.Count > 0)
			Progress = LoadedScenes / (float) m_scenes.Count;
	}

	/// <summary>
	/// After the frame's updates, where the loading's progress was seen, a module whose command has ended well
	/// and whose scenes are all loaded is loaded.
	/// </summary>
	private void LateUpdate()
	{
		if (IsLoading && m_commandEnded && (m_scenes == null || LoadedScenes == m_scenes.Count))
		{
			Progress = 1f;
			IsLoaded = true;
			IsLoading = false;
		}
	}

	protected void LoadingFailed()
	{
		IsLoading = false;
	}

	/// <summary>
	/// Runs the module's loading command; the loading fails with it, or ends well with it once the scenes are loaded.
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
