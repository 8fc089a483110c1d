// Sirenix.OdinInspector.ReadOnlyAttribute: plain stand-in (an inspector attribute only).
using System;

namespace Sirenix.OdinInspector
{
	public class ReadOnlyAttribute : Attribute
	{
	}
}
