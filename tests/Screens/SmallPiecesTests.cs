/*
 * Small checks on pieces that exist at start. LastPlayed reads the one-shot clips recorded on the
 * AudioManager's private soundSource and returns the newest clip's name, or null when none was
 * played. The tests check a button's click sound, that the high score keeps the larger of two
 * saves across a restart, and which two assets the loader holds after three frames.
 */
using System.Linq;
using Start;
using UI.Views;
using UnityEngine;
using Xunit;

namespace Game.Tests.Screens
{
	public class SmallPiecesTests
	{
		private static string LastPlayed()
		{
			var audio = Object.FindObjectOfType<AudioManager>();
			var played = Player.Field<AudioSource>(audio, "soundSource").PlayedOneShots;
			return played.Count == 0 ? null : played.Last().name;
		}

		[Fact]
		public void ButtonsPlayTheirClickSound()
		{
			Screens.Start();
			var audio = Object.FindObjectOfType<AudioManager>();
			var played = Player.Field<AudioSource>(audio, "soundSource").PlayedOneShots;

			int count = played.Count;
			Screens.Click("SettingsPanel/CloseButton");
			Assert.Equal(count + 1, played.Count);
			Assert.Equal(SoundName.ButtonClick, LastPlayed());
		}

		[Fact]
		public void HighScoreKeepsTheBestScoreAcrossAStart()
		{
			string data = Player.NewDataFolder();
			Screens.Start(data);
			Assert.Equal(0, PlayerPrefsManager.GetHighScore());
			PlayerPrefsManager.SaveHighScore(30);
			PlayerPrefsManager.SaveHighScore(20);
			PlayerPrefs.Save();

			Screens.Start(data);
			Assert.Equal(30, PlayerPrefsManager.GetHighScore());
		}

		[Fact]
		public void LoaderLoadsTheGamesAssetsAtStart()
		{
			Screens.Start();
			EngineHost.RunFrames(3);
			Assert.True(GameDataBase.Instance.IsLoaded);
			// Ordering the keys by length gives a fixed order to compare, whatever order the
			// dictionary keeps.
			Assert.Equal(new[] { "Splashscreen", "UI/" + PanelIds.CoinsPanel }, GameDataBase.Instance.Assets.Keys.OrderBy(k => k.Length));
		}
	}
}
