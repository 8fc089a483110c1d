// Sirenix Odin Inspector (TableColumnWidth): plain stand-in, an attribute only (an inspector layout mark with no behaviour in a player).
using System;

namespace Sirenix.OdinInspector
{
	[AttributeUsage(AttributeTargets.All)]
	public class TableColumnWidthAttribute : Attribute
	{
		public TableColumnWidthAttribute(int width)
		{
			Width = width;
		}

		public int Width { get; }
	}
}
