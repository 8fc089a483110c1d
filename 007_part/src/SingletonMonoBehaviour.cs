using UnityEngine;

/// <summary>
/// One scene-independent instance of T: the one in the scene, or else a new object made for it on first use.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_instance;

	public static T Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<T>();
				if (s_instance == null)
				{
					s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				DontDestroyOnLoad(s_instance.gameObject);
			}
			return s_instance;
		}
	}
}
