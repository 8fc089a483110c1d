/// <summary>
/// Names of the sounds in the audio manager's sound database that the screens play.
/// </summary>
public static class SoundName
{
	public const string ButtonClick = "ButtonClick";
}
