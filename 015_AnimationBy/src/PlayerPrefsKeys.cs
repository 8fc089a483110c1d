/// <summary>
/// The PlayerPrefs keys the game's progress is saved under.
/// </summary>
public static class PlayerPrefsKeys
{
	/// <summary>The level the player reached (the bomb game's current level).</summary>
	public const string ReachedLevelRaldetraKey = "CurrentLevel";
}
