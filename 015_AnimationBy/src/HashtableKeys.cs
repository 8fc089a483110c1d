/// <summary>
/// The keys of a player's network properties.
/// </summary>
public static class HashtableKeys
{
	public const string SNAPCHAT_BITMOJI_ASSET_ID = "snapchat_bitmoji_asset_id";
}
