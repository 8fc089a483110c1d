using System;

/// <summary>
/// The help alert: a message in the device's dialog, with a confirm and a cancel button and their actions.
/// </summary>
public static class Help
{
	public static void ShowHelpAlert(string message, string title = null, string cancelText = null, Action onCancel = null,
		string confirmText = null, Action onConfirm = null)
	{
		NativeDialogs.NativeDialogDevice.Show(title, message, confirmText, cancelText, null,
			answer => (answer == "0" ? onConfirm : onCancel)?.Invoke());
	}
}
