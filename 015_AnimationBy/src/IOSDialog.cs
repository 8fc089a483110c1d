/*
 * Creates a game object that survives scene loads and carries a dialog's text. The button overload
 * shows a native yes/no dialog at once. The plugin reports the pressed button as a string index.
 * That index becomes YES or NO and is raised through the static onDialogPopupComplete event, which
 * all instances share, so subscribers must attach before the user answers.
 */
using System;
using UnityEngine;

public class IOSDialog : MonoBehaviour
{
	private void RaiseOnOnDialogPopupComplete(MessageState state)
	{
		if (IOSDialog.onDialogPopupComplete != null && IOSDialog.onDialogPopupComplete != null)
		{
			IOSDialog.onDialogPopupComplete(state);
		}
	}

	public static event IOSDialog.OnDialogPopupComplete onDialogPopupComplete;

	public static IOSDialog Create(string title, string message)
	{
		GameObject gameObject = new GameObject("IOSDialog");
		IOSDialog iosdialog = gameObject.AddComponent<IOSDialog>();
		iosdialog.title = title;
		iosdialog.message = message;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		return iosdialog;
	}

	public static IOSDialog Create(string title, string message, string yes, string no, bool dialogOfLinks = false)
	{
		GameObject gameObject = new GameObject("IOSDialog");
		IOSDialog iosdialog = gameObject.AddComponent<IOSDialog>();
		iosdialog.title = title;
		iosdialog.message = message;
		iosdialog.yes = yes;
		iosdialog.no = no;
		iosdialog.dialogOfLinks = dialogOfLinks;
		iosdialog.init();
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		return iosdialog;
	}

	/// <summary>
	/// Shows the native yes/no dialog; the plugin answers through OnDialogPopUpCallBack.
	/// </summary>
	public void init()
	{
		NativeDialogs.NativeDialogDevice.Show(title, message, yes, no, null, OnDialogPopUpCallBack);
	}

	public void OnDialogPopUpCallBack(string buttonIndex)
	{
		// "0" raises YES, "1" raises NO, and any other number raises nothing; a null string
		// converts to 0, and a non-numeric one throws FormatException.
		if (Convert.ToInt32(buttonIndex) == 0)
		{
			this.RaiseOnOnDialogPopupComplete(MessageState.YES);
		}
		else if (Convert.ToInt32(buttonIndex) == 1)
		{
			this.RaiseOnOnDialogPopupComplete(MessageState.NO);
		}
	}

	public string title;

	public string message;

	public string yes;

	public string no;

	public bool dialogOfLinks;

	public delegate void OnDialogPopupComplete(MessageState state);
}
