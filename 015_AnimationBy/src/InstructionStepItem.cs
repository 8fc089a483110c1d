/*
 * Holds one tutorial step's UI references and numbers, and edits whichever text component is
 * assigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InstructionStepItem : MonoBehaviour
{
	public ModuleType moduleType;
	public Image image;
	public Text normalText;
	public TextMeshProUGUI TMPROText;
	public bool groupInfo = false;
	public Image imageToColor;
	/// <summary>
	/// The step's place in the first, the second and every later instruction list.
	/// </summary>
	public int step;
	public int step1;
	public int step2;

	public void AppendText(string text)
	{
		// The legacy Text wins when both are set; with neither set, nothing changes.
		if (normalText != null)
		{
			normalText.text += text;
		}
		else if (TMPROText != null)
		{
			TMPROText.text += text;
		}
	}
	
	public void ClearText()
	{
		if (normalText != null)
		{
			normalText.text = "";
		}
		else if (TMPROText != null)
		{
			TMPROText.text = "";
		}
	}

	public void ColorImage(Color newColor)
	{
		// Unlike the text fields, imageToColor is not null-checked, so it must be assigned before
		// this is called.
		imageToColor.color = newColor;
	}
}
