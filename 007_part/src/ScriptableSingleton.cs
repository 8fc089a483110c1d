using UnityEngine;

/// <summary>
/// A config asset of which the game holds one, kept in Resources under the name of its type.
/// </summary>
public class ScriptableSingleton<T> : ScriptableObject where T : ScriptableObject
{
	public static T Instance => Resources.Load<T>(typeof(T).Name);
}
