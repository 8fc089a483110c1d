using UnityEngine;
using UnityEngine.UI;

namespace Lean.Touch
{
	/// <summary>This component allows you to set a Unity UI Text component with an easy to read format containing various info. If you're unsure how to use <b>string.Format</b> then please see: http://csharp.net-informations.com/miscellaneous/csharp-format-string.htm</summary>
	[HelpURL(LeanTouch.PlusHelpUrlPrefix + "LeanInfoText")]
	[AddComponentMenu(LeanTouch.ComponentPathPrefix + "Info Text")]
	public class LeanInfoText : MonoBehaviour
	{
		/// <summary>The output will be fed to this component.</summary>
		public Text Target;

		/// <summary>This allows you to enter a string to determine how the output value is formatted. For example, {0} = Value, {0:0.0} - Value to 1 decimal place.</summary>
		[Tooltip("The format of the output. For example, {0} = Value, {0:0.0} - Value to 1 decimal place.")]
		[Multiline]
		public string Format;

		/// <summary>
		/// Each overload does nothing while Target is null. string.Format throws if Format is null
		/// or names an index past the arguments given, e.g. {1} here.
		/// </summary>
		public void Display(string value)
		{
			if (Target != null)
			{
				Target.text = string.Format(Format, value);
			}
		}

		public void Display(string valueA, string valueB)
		{
			if (Target != null)
			{
				// Format can place valueA with {0} and valueB with {1}.
				Target.text = string.Format(Format, valueA, valueB);
			}
		}

		public void Display(int value)
		{
			if (Target != null)
			{
				Target.text = string.Format(Format, value);
			}
		}

		public void Display(float value)
		{
			if (Target != null)
			{
				Target.text = string.Format(Format, value);
			}
		}

		public void Display(Vector2 value)
		{
			if (Target != null)
			{
				Target.text = string.Format(Format, value);
			}
		}

		public void Display(Vector3 value)
		{
			if (Target != null)
			{
				Target.text = string.Format(Format, value);
			}
		}

		public void Display(Vector4 value)
		{
			if (Target != null)
			{
				Target.text = string.Format(Format, value);
			}
		}

		public void Display(int valueA, int valueB)
		{
			if (Target != null)
			{
				// The ratio is computed in float, e.g. 3 and 4 give 0.75. A valueB of 0 gives
				// Infinity, or NaN when valueA is also 0.
				Target.text = string.Format(Format, (float)valueA / valueB);
			}
		}
	}
}
