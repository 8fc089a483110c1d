// UnityEngine editor attributes (HelpURL, AddComponentMenu, Multiline): attributes only.
using System;

namespace UnityEngine
{
	public sealed class HelpURLAttribute : Attribute
	{
		public HelpURLAttribute(string url) => URL = url;

		public string URL { get; }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) => componentMenu = menuName;

		public string componentMenu { get; }
	}

	public sealed class MultilineAttribute : PropertyAttribute
	{
	}
}
