// Sirenix.OdinInspector.ButtonAttribute and its enums: plain stand-in (an inspector attribute only).
using System;

namespace Sirenix.OdinInspector
{
	public enum ButtonSizes { Small = 0, Medium = 22, Large = 31, Gigantic = 62 }

	public enum AlignmentMode { Left, Center, Right }

	public class ButtonAttribute : Attribute
	{
		public ButtonAttribute(string name, ButtonSizes buttonSize)
		{
		}

		public AlignmentMode AlignmentMode { get; set; }
	}
}
