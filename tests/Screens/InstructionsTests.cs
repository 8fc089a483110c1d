/*
 * Plays into a level from the menu and checks the instructions panel. The panel should show one
 * step per module to solve, with numbered texts inside each step and the selected step's number
 * background in green. Solving the panel module by taps should check off its step and open the
 * next one.
 */
using System.Linq;
using Lean.Touch;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Start.StartScene;
using Object = UnityEngine.Object;

namespace Game.Tests.Screens
{
	public class InstructionsTests
	{
		/// <summary>
		/// The colour of the number background marks the selected step green and the others white.
		/// </summary>
		private static Color NumberBg(InstructionUIHelper step) => step.transform.Find("NumberBg").GetComponent<Image>().color;

		[Fact]
		public void TheLevelListsAStepForEachModuleToSolveSelectsTheFirstAndChecksEachSolvedStepSelectingTheNext()
		{
			Player.Start();
			Player.PlayFromMenu(lobbyWait: 2f);
			EngineHost.RunFor(0.5f);
			var panel = Object.FindObjectOfType<InstructionsPanel>();
			// Includes inactive steps, whose Steps child stays hidden until that step is selected.
			InstructionUIHelper[] steps = panel.instructionStepsParent.GetComponentsInChildren<InstructionUIHelper>(true);
			Assert.True(panel.instructionsStepsPanel.activeSelf);
			Assert.Equal(2, steps.Length);
			Assert.Equal("1. ", steps[0].transform.Find("Steps/Button/Text").GetComponent<TMP_Text>().text);
			Assert.Equal("2. ", steps[0].transform.Find("Steps/Numpad/Text").GetComponent<TMP_Text>().text);
			Assert.Equal(Color.green, NumberBg(steps[0]));
			Assert.False(steps[1].transform.Find("Steps").gameObject.activeSelf);

			// The player taps the panel's button through its states.
			GameObject button = BombGameManager.instance.CurrentBomb.GetComponentsInChildren<Transform>().First(t => t.name == BombLevel.PanelModule).gameObject;
			for (int tap = 0; tap < 3; tap++)
				LeanTouch.Tap(Player.OnScreen(button));
			EngineHost.RunFor(1f);
			// Solving the first module checks it off and moves the selection to the second step.
			Assert.True(steps[0].transform.Find("CheckMark").gameObject.activeSelf);
			Assert.Equal(Color.white, NumberBg(steps[0]));
			Assert.Equal(Color.green, NumberBg(steps[1]));
			Assert.True(steps[1].transform.Find("Steps").gameObject.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
