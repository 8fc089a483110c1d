using System.Collections.Generic;
using Model.Item.Currency;
using Model.User;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Screens
{
	public class LobbyTests
	{
		[Fact]
		public void LobbyShowsItsCoinsAndAppearEffectAndItsButtonsRunTheirActionsAndSkinsOpensTheAlbum()
		{
			Screens.Start();
			Player.Resolve<User>().AddItem(new CoinsCurrency { Value = 25 });
			var lobby = Screens.Get<LobbyScreen>("LobbyScreen");
			var clicked = new List<string>();
			lobby.OnPlayButtonClick = () => clicked.Add("play");
			lobby.OnSkinsButtonClick = () => clicked.Add("skins");

			lobby.gameObject.SetActive(true);
			EngineHost.RunFrames(2);
			lobby.ShowAppearEffect();

			var coins = lobby.GetComponentInChildren<CoinsPanelView>();
			Assert.True(coins.gameObject.activeSelf);
			Assert.Equal("25", Player.Field<List<Text>>(coins, "m_coinsCounters")[0].text);
			Assert.True(Screens.Get("LobbyScreen/AppearEffect").activeSelf);

			Screens.Click("LobbyScreen/PlayButton");
			Screens.Click("LobbyScreen/SkinsButton");
			Assert.Equal(new[] { "play", "skins" }, clicked);
			EngineHost.Frame();
			Assert.True(SkinsPanelView.IsSkinsPanelOpened);
			Assert.NotNull(Object.FindObjectOfType<AlbumUIManager>());

			lobby.gameObject.SetActive(false);
			Screens.Click("LobbyScreen/PlayButton");
			Assert.Equal(2, clicked.Count);
		}
	}
}
