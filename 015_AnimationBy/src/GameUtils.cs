using UniRx;

/// <summary>
/// The game's starting values: the first level and the soft money a new player has.
/// </summary>
public static class GameUtils
{
	public const int DEFAULT_LEVEL = 1;

	public static readonly IntReactiveProperty DEFAULT_SOFT_MONEY = new IntReactiveProperty(0);
}
