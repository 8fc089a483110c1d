/*
 * Checks the level goal's timeline. After SetupLevelGoal it expands to 600 by 200 with its icon
 * faded out. Four more seconds later it has shrunk to a 100 square showing the icon, and its
 * button expands it again.
 */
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
			var icon = goal.transform.Find("GoalIcon").GetComponent<Image>();

			// The expanded goal shows its text, its icon faded out; the minimised one shows its icon.
			Object.FindObjectOfType<BombInfo>().SetupLevelGoal();
			EngineHost.RunFor(1f);
			Assert.Equal(new Vector2(600f, 200f), container.sizeDelta);
			// Alpha is compared to three decimals, since the fade ends on a float.
			Assert.Equal(0f, icon.color.a, 3);

			EngineHost.RunFor(4f);
			Assert.Equal(new Vector2(100f, 100f), container.sizeDelta);
			Assert.Equal(1f, icon.color.a, 3);

			goal.GetComponent<Button>().onClick.Invoke();
			EngineHost.RunFor(1f);
			Assert.Equal(new Vector2(600f, 200f), container.sizeDelta);
			Assert.Equal(0f, icon.color.a, 3);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
