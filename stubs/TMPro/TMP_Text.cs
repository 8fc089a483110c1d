// TMPro text components: plain stand-ins that keep their text and colour.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		public string text { get; set; } = "";

		public Color color { get; set; } = Color.white;

		public void SetText(string value) => text = value;

		/// <summary>The format's {0} takes the number.</summary>
		public void SetText(string format, float arg0) => text = format.Replace("{0}", arg0.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
