using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Screens
{
	public class InstructionsTests
	{
		[Fact]
		public void InstructionsListTheLevelsStepsSelectTheCurrentCheckDoneStepsAndHideThem()
		{
			Screens.Start();
			Object.FindObjectOfType<GameScreen>().SetScreen();
			EngineHost.Frame();
			var panel = Object.FindObjectOfType<InstructionsPanel>();
			panel.ClearInstructions();

			InstructionUIHelper first = panel.InstantiateInstruction();
			InstructionUIHelper second = panel.InstantiateInstruction();
			panel.ToggleShowInstructionSteps(true);
			Assert.True(panel.instructionsStepsPanel.activeSelf);
			Assert.Equal("1. ", first.transform.Find("Steps/Button/Text").GetComponent<TMP_Text>().text);
			Assert.Equal("2. ", first.transform.Find("Steps/Numpad/Text").GetComponent<TMP_Text>().text);

			panel.SelectInstruction(0);
			Assert.Equal(Color.green, first.transform.Find("NumberBg").GetComponent<Image>().color);
			panel.ShowInstructionCheckMark(0);
			panel.ShowNextInstructionStep(0);
			Assert.True(first.transform.Find("CheckMark").gameObject.activeSelf);
			Assert.Equal(Color.white, first.transform.Find("NumberBg").GetComponent<Image>().color);
			Assert.Equal(Color.green, second.transform.Find("NumberBg").GetComponent<Image>().color);

			panel.HideNextSteps(0);
			EngineHost.RunFor(0.5f);
			Assert.True(first.transform.Find("Steps").gameObject.activeSelf);
			Assert.False(second.transform.Find("Steps").gameObject.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
