/*
 * Opens panels and the shop window through UIManager and checks what their views show. The coins
 * panel starts at the user's coins; after more coins are added it counts through values in between
 * and settles on the sum within three quarters of a second. The notification panel stays up for
 * its time, then hides and empties its text. The buttons panel opens the shop, and the shop lists
 * one item view per item.
 */
using System.Collections.Generic;
using Model.Item.Currency;
using Model.User;
using TMPro;
using UI.Framework;
using UI.Framework.Core.Properties;
using UI.Views;
using UI.Views.Panels;
using UI.Views.Windows.Shop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.UI
{
	public class PanelTests
	{
		[Fact]
		public void CoinsPanelShowsTheUsersCoinsAndCountsUpToANewValue()
		{
			Player.Start();
			var user = Player.Resolve<User>();
			user.AddItem(new CoinsCurrency { Value = 10 });

			Player.Resolve<UIManager>().ShowPanel(PanelIds.CoinsPanel);
			// One frame lets the shown panel's view be created and filled before its private
			// fields are read.
			EngineHost.Frame();
			var counter = Player.Field<List<Text>>(Object.FindObjectOfType<CoinsPanelView>(), "m_coinsCounters")[0];
			Assert.Equal("10", counter.text);

			user.AddItem(new CoinsCurrency { Value = 20 });
			EngineHost.RunFor(0.25f);
			// 10 + 20 = 30; a quarter second in, the counter must lie strictly between the old and
			// the new value.
			Assert.InRange(int.Parse(counter.text), 11, 29);
			EngineHost.RunFor(0.5f);
			Assert.Equal("30", counter.text);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void ButtonsPanelShopButtonOpensTheShop()
		{
			Player.Start();
			Player.Resolve<UIManager>().ShowPanel(PanelIds.ButtonsPanel);
			EngineHost.Frame();

			Object.FindObjectOfType<ButtonsPanelView>().ShopButton.onClick.Invoke();
			EngineHost.Frame();

			Assert.NotNull(Object.FindObjectOfType<ShopView>());
			Assert.True(Player.Resolve<UIManager>().IsWindowOpened(WindowIds.ShopWindow));
		}

		[Fact]
		public void NotificationPanelShowsItsMessageThenHidesAfterItsTime()
		{
			Player.Start();
			Player.Resolve<UIManager>().ShowPanel(PanelIds.NotificationPanel, new NotificationPanelProperties { Message = "Saved" });
			EngineHost.Frame();
			var panel = Object.FindObjectOfType<NotificationPanelView>();
			Assert.Equal("Saved", Player.Field<TMP_Text>(panel, "m_text").text);
			Assert.Equal("Saved", Player.Field<TMP_Text>(panel, "m_outline_text").text);

			EngineHost.RunFor(1.5f);
			Assert.True(panel.gameObject.activeSelf);
			EngineHost.RunFor(1f);
			Assert.False(panel.gameObject.activeSelf);
			Assert.Equal("", Player.Field<TMP_Text>(panel, "m_text").text);
		}

		[Fact]
		public void ShopWindowListsOneItemViewPerShopItem()
		{
			Player.Start();
			Player.Resolve<UIManager>().ShowWindow(WindowIds.ShopWindow);
			EngineHost.Frame();

			var shop = Object.FindObjectOfType<ShopView>();
			var items = Player.Field<GameObject>(shop, "itemsContainer").GetComponentsInChildren<ShopItemView>();
			// Item views are matched by object name, in order, against the view's private items
			// list.
			Assert.Equal(Player.Field<List<string>>(shop, "items"), System.Array.ConvertAll(items, item => item.gameObject.name));
		}
	}
}
