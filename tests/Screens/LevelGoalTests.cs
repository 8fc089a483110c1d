using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Screens
{
	public class LevelGoalTests
	{
		[Fact]
		public void LevelGoalShowsFirstThenMinimisesAndItsInfoButtonExpandsItAgain()
		{
			Screens.Start();
			var goal = Object.FindObjectOfType<LevelGoalUI>();
			var container = goal.transform.Find("Container").GetComponent<RectTransform>();

			Object.FindObjectOfType<BombInfo>().SetupLevelGoal();
			EngineHost.RunFor(1f);
			Assert.Equal(new Vector2(600f, 200f), container.sizeDelta);

			EngineHost.RunFor(4f);
			Assert.Equal(new Vector2(100f, 100f), container.sizeDelta);

			goal.GetComponent<Button>().onClick.Invoke();
			EngineHost.RunFor(1f);
			Assert.Equal(new Vector2(600f, 200f), container.sizeDelta);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
