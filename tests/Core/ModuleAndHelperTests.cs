using Model.Item.Currency;
using UnityEngine;
using Xunit;

namespace Game.Tests.Core
{
	public class ModuleAndHelperTests
	{
		[Fact]
		public void ModuleShowAndHideChangeStateAndRaiseEachEventOncePerChange()
		{
			Player.Start();
			var module = new ModuleInstance { Name = "Workshop", Environment = new GameObject("Env"), UI = new GameObject("UI") };
			int shown = 0, hidden = 0, uiHidden = 0, uiShown = 0;
			module.OnModuleShowEvent += m => shown++;
			module.OnModuleHideEvent += m => hidden++;
			module.OnModuleHideUIEvent += () => uiHidden++;
			module.OnModuleShowUIEvent += () => uiShown++;

			module.Environment.SetActive(false);
			module.Show();
			module.Show();
			Assert.True(module.IsShowed);
			Assert.True(module.Environment.activeSelf);
			module.ShowUI();
			module.Hide();
			module.Hide();
			module.ShowEnvironment();

			Assert.Equal((1, 1, 1, 1), (shown, hidden, uiShown, uiHidden));
			Assert.False(module.IsShowed);
			Assert.True(module.Environment.activeSelf);
		}

		[Fact]
		public void HelpersComputeBezierBoundsLayersAndReachability()
		{
			Player.Start();
			Assert.Equal(new Vector3(1f, 1f, 0f), VectorExtension.GetBezierCurvePoint(Vector3.zero, new Vector3(1f, 2f, 0f), new Vector3(2f, 0f, 0f), 0.5f));

			var root = new GameObject("Root");
			root.AddComponent<MeshRenderer>().bounds = new Bounds(Vector3.zero, Vector3.one * 2f);
			var child = new GameObject("Child");
			child.transform.SetParent(root.transform);
			child.AddComponent<MeshRenderer>().bounds = new Bounds(new Vector3(4f, 0f, 0f), Vector3.one * 2f);
			Bounds bounds = GameObjectTools.GetGameObjectBounds(root);
			Assert.Equal(new Vector3(-1f, -1f, -1f), bounds.min);
			Assert.Equal(new Vector3(5f, 1f, 1f), bounds.max);

			Layers.SetLayerOnAll(root, Layers.FLY_ITEM_INDEX);
			Assert.Equal(LayerMask.NameToLayer("FlyItem"), child.layer);
			Assert.Equal(5, Layers.UI_INDEX);

			bool? online = null;
			Application.internetReachability = NetworkReachability.NotReachable;
			NetworkExtension.CheckInternetConnection(ok => online = ok);
			Assert.False(online);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
