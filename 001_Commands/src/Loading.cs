using System.Collections.Generic;

using UnityEngine;

public abstract class Loading : MonoBehaviour
{
	
	[SerializeField]
	private string m_name;
	public string Name
	{
		get {return null;}
	}

	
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
		
	}
}
