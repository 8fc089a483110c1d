/*
 * Checks UIManager's bookkeeping. A window shown twice is created once under the Windows object, a
 * panel goes under Panels, and a Fade object exists while the window is open. The window closes
 * both by its own close button and by CloseWindow, and the panel stays. Showing an open panel id
 * again keeps a single view with the new message, and UpdatePanel changes that view's text at
 * once.
 */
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
	public class UIManagerTests
	{
		[Fact]
		public void WindowOpensOnceOnItsLayerAndClosesByItsCloseButtonOrCloseWindow()
		{
			Player.Start();
			var ui = Player.Resolve<UIManager>();

			ui.ShowWindow(WindowIds.ShopWindow, new WindowProperties());
			ui.ShowWindow(WindowIds.ShopWindow, new WindowProperties());
			ui.ShowPanel(PanelIds.ButtonsPanel, new PanelProperties());
			EngineHost.Frame();

			var shop = Assert.Single(Object.FindObjectsOfType<ShopView>());
			Assert.Equal("Windows", shop.transform.parent.name);
			Assert.Equal("Panels", Object.FindObjectOfType<ButtonsPanelView>().transform.parent.name);
			Assert.NotNull(GameObject.Find("Fade"));

			// The close button is reached through the view's private field and invoked as a click
			// would.
			Player.Field<Button>(shop, "closeButton").onClick.Invoke();
			EngineHost.Frame();
			Assert.Empty(Object.FindObjectsOfType<ShopView>());
			Assert.False(ui.IsWindowOpened(WindowIds.ShopWindow));
			Assert.Null(GameObject.Find("Fade"));

			ui.ShowWindow(WindowIds.ShopWindow);
			EngineHost.Frame();
			Assert.True(ui.IsWindowOpened(WindowIds.ShopWindow));
			ui.CloseWindow(WindowIds.ShopWindow);
			EngineHost.Frame();
			Assert.Empty(Object.FindObjectsOfType<ShopView>());
			Assert.NotNull(Object.FindObjectOfType<ButtonsPanelView>());
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AnOpenPanelIsReplacedByTheSameIdAndUpdatedWithNewProperties()
		{
			Player.Start();
			var ui = Player.Resolve<UIManager>();

			ui.ShowPanel(PanelIds.NotificationPanel, new NotificationPanelProperties { Message = "first" });
			EngineHost.Frame();
			ui.ShowPanel(PanelIds.NotificationPanel, new NotificationPanelProperties { Message = "second" });
			EngineHost.Frame();
			var panel = Assert.Single(Object.FindObjectsOfType<NotificationPanelView>());
			Assert.Equal("second", Player.Field<TMP_Text>(panel, "m_text").text);

			ui.UpdatePanel(PanelIds.NotificationPanel, new NotificationPanelProperties { Message = "third" });
			// No frame runs between UpdatePanel and this check, so the new properties reach the
			// view synchronously.
			Assert.Equal("third", Player.Field<TMP_Text>(panel, "m_text").text);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
