// The device's native dialogs (iOS and Android dialog plugins): a plain stand-in that keeps the dialogs shown; the host answers them.
using System;
using System.Collections.Generic;

namespace NativeDialogs
{
	public static class NativeDialogDevice
	{
		public class Dialog
		{
			public string Title;
			public string Message;
			public string Yes;
			public string No;
			public string Url;

			/// <summary>The plugin's callback, given the index of the button pressed ("0" yes, "1" no).</summary>
			public Action<string> Answer;
		}

		public static List<Dialog> Shown { get; } = new List<Dialog>();

		public static Dialog Last => Shown.Count > 0 ? Shown[Shown.Count - 1] : null;

		public static void Show(string title, string message, string yes, string no, string url = null, Action<string> answer = null)
		{
			Shown.Add(new Dialog { Title = title, Message = message, Yes = yes, No = no, Url = url, Answer = answer });
			UnityEngine.Debug.Log($"Native dialog: {title}: {message}");
		}
	}
}
