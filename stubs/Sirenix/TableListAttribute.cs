// Sirenix Odin Inspector (TableList): plain stand-in, an attribute only (an inspector layout mark with no behaviour in a player).
using System;

namespace Sirenix.OdinInspector
{
	[AttributeUsage(AttributeTargets.All)]
	public class TableListAttribute : Attribute
	{
		public bool AlwaysExpanded { get; set; }

		public bool HideToolbar { get; set; }
	}
}
