/*
 * Holds a list of audio clips with per-clip volume, looked up by exact name.
 */
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable IDE1006

[CreateAssetMenu(menuName = "Database/New Sound Database", fileName = "New Sound Database")]
public class SoundDatabase : ScriptableObject {
	public List<SoundObject> SoundObjects;

	[System.Serializable]
	public class SoundObject {
		public string Name;
		public AudioClip Clip;
		[Range(0, 1)]
		public float Volume = 1;
	}

	/// <summary>
	/// Linear scan: the first entry with an equal, case-sensitive name wins over duplicates, and
	/// null comes back when none matches.
	/// </summary>
	public SoundObject GetSoundByName(string name) {
		for (int i = 0; i < SoundObjects.Count; i++)
			if (SoundObjects[i].Name == name)
				return SoundObjects[i];

		return null;
	}
}
