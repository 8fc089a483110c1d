/// <summary>
/// The button a native yes/no dialog was closed with.
/// </summary>
public enum MessageState
{
	YES,
	NO
}
