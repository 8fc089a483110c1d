/// <summary>
/// Selects all colour channels, or only the red, blue or green one.
/// </summary>
public enum enColorchannels
{
	all, red, blue, green
}
