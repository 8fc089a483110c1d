// TMPro text components: plain stand-ins that keep their text and colour.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		public string text { get; set; } = "";

		public Color color { get; set; } = Color.white;

		public void SetText(string value) => text = value;
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
