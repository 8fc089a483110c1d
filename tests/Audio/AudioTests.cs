/*
 * Checks AudioManager's sound effects and music through its two private audio sources, which are
 * read with Player.Field. Sound effects are checked through the one-shot clips recorded on
 * soundSource, and LastPlayed gives the name of the newest one, or null if none has played.
 */
using Model.User;
using UnityEngine;
using Xunit;

namespace Game.Tests.Audio
{
	public class AudioTests
	{
		private static AudioSource Source(AudioManager audio, string name) => Player.Field<AudioSource>(audio, name);

		private static string LastPlayed(AudioManager audio)
		{
			var played = Source(audio, "soundSource").PlayedOneShots;
			return played.Count == 0 ? null : played[played.Count - 1].name;
		}

		[Fact]
		public void SoundEffectPlaysByNameAndHonoursItsCooldownAndTheUsersSetting()
		{
			Player.Start();
			var audio = Player.Resolve<AudioManager>();

			audio.TryPlaySound("ButtonClick", 1f);
			Assert.Equal("ButtonClick", LastPlayed(audio));
			// A cooldown of 1 s after ButtonClick also blocks sound_5, so the cooldown is shared
			// by all sounds rather than kept per name.
			audio.TryPlaySoundWithPitch("sound_5", 2f);
			Assert.Equal("ButtonClick", LastPlayed(audio));

			EngineHost.RunFor(1.1f);
			audio.TryPlaySoundWithPitch("sound_5", 2f);
			Assert.Equal("sound_5", LastPlayed(audio));
			Assert.Equal(2f, Source(audio, "soundSource").pitch);

			// An unknown name plays nothing, and neither does any sound once the user's sound
			// setting is off, so only the two earlier clips are recorded.
			audio.TryPlaySound("missing");
			Player.Resolve<User>().UserModel.SoundEnabled = false;
			audio.TryPlaySound("ButtonClick");
			Assert.Equal(2, Source(audio, "soundSource").PlayedOneShots.Count);
		}

		[Fact]
		public void MusicFadesToTheNamedTrackAndMutes()
		{
			Player.Start();
			var audio = Player.Resolve<AudioManager>();
			var music = Source(audio, "musicSource");

			// The music fades to the named track: after 2 s it is playing above 0.9 volume, and
			// muting fades it below 0.06 within 2 s.
			audio.TryChangeMusic("Menu");
			EngineHost.RunFor(2f);
			Assert.Equal("Menu", music.clip.name);
			Assert.True(music.isPlaying);
			Assert.True(music.volume > 0.9f);

			audio.TryMuteMusic();
			EngineHost.RunFor(2f);
			Assert.True(music.volume < 0.06f);

			audio.TryChangeMusic("Game");
			EngineHost.RunFor(0.1f);
			// A sound's cooldown running at the forced mute ends with it: sounds play again.
			audio.TryPlaySound("ButtonClick", 0.5f);
			audio.ForceMuteMusic();
			EngineHost.RunFor(1f);
			Assert.Equal(0f, music.volume);
			audio.TryPlaySound("sound_5");
			Assert.Equal("sound_5", LastPlayed(audio));

			// The track muted by force comes back when it is asked for again, as the menu does after a win.
			audio.TryChangeMusic("Game");
			EngineHost.RunFor(2f);
			Assert.True(music.volume > 0.9f);
		}

		[Fact]
		public void SavedVolumesAreAppliedAtStart()
		{
			string folder = Player.NewDataFolder();
			System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
			EngineHost.Reset();
			// The volumes are saved as prefs before the start, which applies 0.3 to the sound
			// source and 0.6 to the music source.
			PlayerPrefs.SetFloat("SoundVolume", 0.3f);
			PlayerPrefs.SetFloat("MusicVolume", 0.6f);

			Player.Start(folder);

			var audio = Player.Resolve<AudioManager>();
			Assert.Equal(0.3f, Source(audio, "soundSource").volume);
			Assert.Equal(0.6f, Source(audio, "musicSource").volume);

			// The room's music fades in to the saved volume, not above it.
			EngineHost.RunFor(2f);
			Assert.Equal("Room", Source(audio, "musicSource").clip.name);
			// After fading in, the room track's volume lies between 0.5 and 0.6, at most the saved
			// 0.6.
			Assert.InRange(Source(audio, "musicSource").volume, 0.5f, 0.6f);
		}
	}
}
