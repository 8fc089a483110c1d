// UnityEngine.GUILayout (the immediate-mode GUI that OnGUI draws): plain stand-in; each pass keeps the texts of the controls drawn (EngineHost.GuiDrawn), and a button whose text the host clicked (EngineHost.ClickGui) answers true in the next pass; the text the host typed (EngineHost.TypeGui) goes into the next text field drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUILayout
	{
		internal static readonly List<string> Drawn = new List<string>();

		internal static string Clicked;

		internal static string Typed;

		public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;

		public static void EndScrollView()
		{
		}

		public static void Label(string text) => Drawn.Add(text);

		public static string TextField(string text)
		{
			if (Typed != null)
				(text, Typed) = (Typed, null);
			Drawn.Add(text);
			return text;
		}

		public static bool Button(string text)
		{
			Drawn.Add(text);
			return text == Clicked;
		}
	}
}
