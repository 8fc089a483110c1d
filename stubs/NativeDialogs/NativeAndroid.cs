// NativeAndroid.NativeDialog: the Android native message plugin; a plain stand-in that shows its message through NativeDialogDevice.
namespace NativeAndroid
{
	public static class NativeDialog
	{
		public static void nativeDialog(string title, string message, string ok) =>
			NativeDialogs.NativeDialogDevice.Show(title, message, ok, null);
	}
}
