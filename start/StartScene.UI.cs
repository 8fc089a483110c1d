/*
 * Builds the UI manager object with a panels layer, a windows layer and a hidden fade. It
 * registers each view prefab as a resource under "UI/" plus its id, then hands an installer
 * carrying the manager and a views config to the scene context. The prefab builders create a fresh
 * prefab on every call, so each caller of CoinsPanelPrefab gets its own copy.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UI.Framework;
using UI.Framework.Core.Factory.Config;
using UI.Installers;
using UI.Views;
using UI.Views.Panels;
using UI.Views.Windows.Shop;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Start
{
	/// <summary>
	/// The UI: the UI manager's object with its panels and windows layers and fade, its installer, the views
	/// config and the view prefabs it names (Resources "UI/...", saved inactive as the view factory expects).
	/// </summary>
	public static partial class StartScene
	{
		private static void BuildUI(SceneContext context)
		{
			var root = new GameObject("UI");
			var fade = Child(root, "Fade");
			fade.SetActive(false);
			root.AddComponent<UIManager>()
				.Set("panelsLayer", Child(root, "Panels").transform)
				.Set("windowsLayer", Child(root, "Windows").transform)
				.Set("fade", fade);

			var views = new List<ViewConfigData>();
			// View keeps three things in step: the prefab is deactivated, registered under "UI/" +
			// id, and listed in the config under that same resource name. As a result, a lookup by
			// id finds the registered prefab.
			void View(string id, GameObject prefab)
			{
				prefab.SetActive(false);
				EngineHost.RegisterResource("UI/" + id, prefab);
				views.Add(new ViewConfigData { Id = id, ResourceName = "UI/" + id });
			}
			View(PanelIds.CoinsPanel, CoinsPanelPrefab());
			View(PanelIds.ButtonsPanel, ButtonsPanelPrefab());
			View(PanelIds.NotificationPanel, NotificationPanelPrefab());
			View(WindowIds.ShopWindow, ShopWindowPrefab());

			var installer = new GameObject("UiInstaller").AddComponent<UiInstaller>()
				.Set("uiManager", root)
				.Set("viewsConfig", ScriptableObject.CreateInstance<ViewsConfig>().Set("views", views));
			// Append returns a new sequence rather than changing the old one, so the result must
			// be assigned back or the installer is lost.
			context.Installers = context.Installers.Append(installer);
		}

		private static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		private static GameObject CoinsPanelPrefab()
		{
			var prefab = EngineHost.CreatePrefab(PanelIds.CoinsPanel);
			prefab.AddComponent<CoinsPanelView>()
				.Set("m_coinsBarAnim", prefab.AddComponent<Animator>())
				.Set("m_contentSizeFitter", prefab.AddComponent<ContentSizeFitter>())
				.Set("increaseFX", prefab.AddComponent<ParticleSystem>())
				.Set("m_IconImage", PrefabChild<Image>(prefab, "Icon"))
				.Set("m_coinsCounters", new List<Text> { PrefabChild<Text>(prefab, "Counter") })
				.Set("format", "0")
				.Set("updateDuration", 0.5f);
			return prefab;
		}

		private static GameObject ButtonsPanelPrefab()
		{
			var prefab = EngineHost.CreatePrefab(PanelIds.ButtonsPanel);
			prefab.AddComponent<ButtonsPanelView>().ShopButton = PrefabChild<Button>(prefab, "ShopButton");
			return prefab;
		}

		private static GameObject NotificationPanelPrefab()
		{
			var prefab = EngineHost.CreatePrefab(PanelIds.NotificationPanel);
			prefab.AddComponent<NotificationPanelView>()
				.Set("m_text", PrefabChild<TextMeshProUGUI>(prefab, "Text"))
				.Set("m_outline_text", PrefabChild<TextMeshProUGUI>(prefab, "OutlineText"))
				.Set("m_animator", prefab.AddComponent<Animator>())
				.Set("m_time", 2f);
			return prefab;
		}

		private static GameObject ShopWindowPrefab()
		{
			// The shop item is a separate prefab given to ShopView as itemPrefab; it is not
			// parented under the window.
			var item = EngineHost.CreatePrefab("ShopItem");
			item.AddComponent<ShopItemView>();
			var prefab = EngineHost.CreatePrefab(WindowIds.ShopWindow);
			prefab.AddComponent<ShopView>()
				.Set("closeButton", PrefabChild<Button>(prefab, "CloseButton"))
				.Set("itemPrefab", item)
				.Set("itemsContainer", PrefabChild<Transform>(prefab, "Items").gameObject)
				.Set("items", new List<string> { "Tools", "Welding", "Coins" });
			return prefab;
		}

		/// <summary>A child of a prefab, carrying the given component.</summary>
		private static T PrefabChild<T>(GameObject prefab, string name) where T : Component
		{
			var child = EngineHost.CreatePrefab(name);
			child.transform.SetParent(prefab.transform, false);
			// GetComponent covers components that the object from CreatePrefab already has, such
			// as Transform; any other type is added.
			return child.GetComponent<T>() ?? child.AddComponent<T>();
		}
	}
}
