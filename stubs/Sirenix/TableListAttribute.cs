// Sirenix.OdinInspector.TableListAttribute: plain stand-in (an inspector attribute only).
using System;

namespace Sirenix.OdinInspector
{
	public class TableListAttribute : Attribute
	{
		public bool AlwaysExpanded { get; set; }

		public bool HideToolbar { get; set; }
	}
}
