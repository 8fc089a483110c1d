/*
 * Builds the audio manager object in code: one AudioManager holding a listener, a sound source and
 * a music source, plus two sound databases made from the Sounds and Music name lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>The sounds and music tracks that the game's callers name.</summary>
		public static readonly string[] Sounds = { "ButtonClick", "sound_5", "WheelItemSolar", "ui_button", "decor_appear", "KeypadButton", "EnterCorrectCode", "KeypadCancel" };
		public static readonly string[] Music = { "Menu", "Game", "Room" };

		private static GameObject s_audioManager;

		private static void RegisterAudio()
		{
			s_audioManager = EngineHost.CreatePrefab("AudioManager");
			// The two AudioSource components are separate objects, so sounds and music each get
			// their own source.
			s_audioManager.AddComponent<AudioManager>()
				.Set("listener", s_audioManager.AddComponent<AudioListener>())
				.Set("soundSource", s_audioManager.AddComponent<AudioSource>())
				.Set("musicSource", s_audioManager.AddComponent<AudioSource>())
				.Set("soundDatabase", Database(Sounds))
				.Set("musicDatabase", Database(Music));
		}

		private static SoundDatabase Database(string[] names)
		{
			// Each name gets a mono clip named after it that lasts one second: 44100 samples at
			// 44100 Hz.
			var database = ScriptableObject.CreateInstance<SoundDatabase>();
			database.SoundObjects = new List<SoundDatabase.SoundObject>();
			foreach (string name in names)
				database.SoundObjects.Add(new SoundDatabase.SoundObject { Name = name, Clip = AudioClip.Create(name, 44100, 1, 44100, false) });
			return database;
		}
	}
}
