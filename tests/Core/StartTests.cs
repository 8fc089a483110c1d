/*
 * Checks what starting the game does: loading, removing the splash screen, creating a user and
 * loading a saved one.
 */
using System.Linq;
using Commands.custom;
using Model.Item.Currency;
using Model.User;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Core
{
	public class StartTests
	{
		[Fact]
		public void StartLoadsTheModulesThenRemovesTheSplashAndLoadsTheScenes()
		{
			Player.Start();

			Assert.True(Object.FindObjectOfType<LoadingMeta>().IsLoaded);
			Assert.False(Object.FindObjectOfType<LoadingController>().IsLoading);
			// The bar moved on as the modules' scenes loaded.
			Assert.True(Player.Field<UnityEngine.UI.Slider>(Object.FindObjectOfType<LoadingScreenController>(), "m_progressBar").value > 0.4f);
			// The splash screen is gone and the Meta scene is loaded only after three more frames.
			EngineHost.RunFrames(3);
			Assert.Null(Object.FindObjectOfType<SplashScreenController>());
			Assert.True(SceneManager.GetSceneByName("Meta").isLoaded);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void FirstStartCreatesANamedUserAndSavesIt()
		{
			Player.Start();

			var user = Player.Resolve<User>();
			Assert.False(string.IsNullOrEmpty(user.Name));
			Assert.True(PlayerPrefs.HasKey(UserId.LocalUser));
		}

		[Fact]
		public void SecondStartLoadsTheSavedUser()
		{
			// Both starts use the same data folder, so the second start reads what the first one
			// saved.
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			var first = Player.Resolve<User>();
			first.AddItem(new CoinsCurrency { Value = 40 });
			first.UserModel.XP.Value = 7;
			// Saving before the restart is required; without it the second start would not see the
			// coins or the XP.
			Player.Resolve<SaveUserCommand.Factory>().Create().Execute();
			string name = first.Name;

			Player.Start(folder);

			var second = Player.Resolve<User>();
			// The user is a new instance loaded from the save, not the object that was kept.
			Assert.NotSame(first, second);
			Assert.Equal(name, second.Name);
			Assert.Equal(40, second.GetItem<CoinsCurrency>().Value);
			Assert.Equal(7, second.UserModel.XP.Value);
		}
	}
}
