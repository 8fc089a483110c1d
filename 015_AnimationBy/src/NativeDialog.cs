/// <summary>
/// Holds dialog text and an optional URL; init passes all five to the native dialog device without
/// a callback.
/// </summary>
public class NativeDialog
{
	private string title;

	private string message;

	private string yesButton;

	private string noButton;

	public string urlString;

	public void SetUrlString(string urlString)
	{
		this.urlString = urlString;
	}

	public void init()
	{
		NativeDialogs.NativeDialogDevice.Show(title, message, yesButton, noButton, urlString);
	}
}
