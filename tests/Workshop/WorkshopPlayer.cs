using System.Linq;
using CALRIRO.Model;
using UnityEngine;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Game.Tests.Workshop
{
	/// <summary>
	/// Starts the game up to the workshop scene and reaches into the workshop.
	/// </summary>
	public static class WorkshopPlayer
	{
		/// <summary>Starts the game and runs until the workshop scene's scripts have started.</summary>
		public static void StartWorkshop(string folder = null)
		{
			Player.Start(folder);
			Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<CashMachineCalculation>() != null, 5f), "the workshop scene did not load");
			EngineHost.Frame();
		}

		/// <summary>The workshop's own camera, which shows the cash machine.</summary>
		public static Camera WorkshopCamera => Object.FindObjectsOfType<Camera>().Single(c => c.name == "WorkshopCamera");

		public static WorkshopData Data => Player.Resolve<global::Workshop>().WorkshopData;

		public static DiContainer WorkshopContainer =>
			Object.FindObjectsOfType<SceneContext>().First(c => c.gameObject.scene.name == Start.StartScene.WorkshopScene).Container;
	}
}
