// Sirenix.OdinInspector.OnValueChangedAttribute: plain stand-in (an inspector attribute only).
using System;

namespace Sirenix.OdinInspector
{
	public class OnValueChangedAttribute : Attribute
	{
		public OnValueChangedAttribute(string action)
		{
		}
	}
}
