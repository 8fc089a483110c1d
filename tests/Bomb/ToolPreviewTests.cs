using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Start.StartScene;

namespace Game.Tests.Bomb
{
	public class ToolPreviewTests
	{
		[Fact]
		public void AToolWonOnTheWheelShowsItsModelGrowingInTheRewardCaseThenHidesIt()
		{
			Player.Start();
			var wheel = SceneManager.GetSceneByName(FortuneWheelScene).GetRootGameObjects()
				.Select(root => root.GetComponent<FortuneWheelManager>()).First(w => w != null);
			wheel.gameObject.SetActive(true);
			wheel.Configure(3);
			foreach (var sector in Player.Field<GameObject>(wheel, "Circle").GetComponentsInChildren<WheelItem>())
				sector.SetChances(sector.GiftConfig is ModuleInstrument ? 0f : 2f, sector.GiftConfig is ModuleInstrument ? 1f : 2f);
			var rewardCase = Player.Field<UI3DObject>(wheel, "m_RewardUI3DObject").transform;

			Player.Field<Button>(wheel, "TurnButton").onClick.Invoke();
			Assert.True(EngineHost.RunUntil(() => Player.Field<bool>(wheel, "m_ShowRewardModel"), 10f), "no reward was shown");

			var model = rewardCase.GetComponentsInChildren<Instrument>(true).Single();
			Assert.StartsWith(GoldenScrewdriverId, model.name);
			Assert.True(model.gameObject.activeInHierarchy);
			Assert.InRange(rewardCase.localScale.x, 0.5f, 1f);
			EngineHost.RunFor(0.5f);
			Assert.Empty(rewardCase.GetComponentsInChildren<Instrument>(true));
			Assert.False(rewardCase.gameObject.activeSelf);
		}
	}
}
