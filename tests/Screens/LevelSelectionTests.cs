/*
 * Lays out five levels with level 2 as current, then checks the selection screen's pages, button
 * sprites and clicks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Screens
{
	public class LevelSelectionTests
	{
		[Fact]
		public void LevelSelectionLaysOutTheLevelsByPageAndALevelButtonStartsThatLevel()
		{
			Screens.Start();
			var screen = Screens.Get<LevelSelectionScreen>("LevelSelectionScreen");
			var started = new List<int>();
			var levels = Enumerable.Range(1, 5).Select(i => new Level { level_number = i, level_name = "Level_" + i }).ToArray();

			// With 2 as the current level, level 1 shows as completed, level 2 as normal and level
			// 3 as locked. started collects each number passed to the start callback.
			screen.SetScreen(levels, 2, started.Add);
			screen.EnableScreen();

			const string page1 = "LevelSelectionScreen/LevelSelectionManager/Page1", page2 = "LevelSelectionScreen/LevelSelectionManager/Page2";
			Assert.True(Screens.Get(page1).activeSelf);
			Assert.False(Screens.Get(page2).activeSelf);
			Assert.Equal("CompletedButton", Screens.Get<Image>(page1 + "/Level1").sprite.name);
			Assert.Equal("NormalButton", Screens.Get<Image>(page1 + "/Level2").sprite.name);
			Assert.False(Screens.Get<Button>(page1 + "/Level3").interactable);
			Assert.Equal("DisabledIcon", Screens.Get<Image>(page1 + "/Level3/Icon").sprite.name);

			Screens.Click(page1 + "/Level2");
			// Clicking the locked level 3 starts nothing, so only 2 is recorded.
			Screens.Click(page1 + "/Level3");
			Assert.Equal(new[] { 2 }, started);

			// The first page has no previous page, and after paging forward, the last page has no
			// next page.
			Assert.False(Screens.Get<Button>("LevelSelectionScreen/PreviousPage").interactable);
			Screens.Click("LevelSelectionScreen/NextPage");
			Assert.False(Screens.Get(page1).activeSelf);
			Assert.True(Screens.Get(page2).activeSelf);
			Assert.False(Screens.Get<Button>("LevelSelectionScreen/NextPage").interactable);
			Screens.Click("LevelSelectionScreen/PreviousPage");
			Assert.True(Screens.Get(page1).activeSelf);
		}
	}
}
