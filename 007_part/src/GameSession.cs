/// <summary>
/// The state of the current play session that the ads read.
/// </summary>
public static class GameSession
{
	public static bool isTutorialGoing;

	public static int currentLevel;
}
