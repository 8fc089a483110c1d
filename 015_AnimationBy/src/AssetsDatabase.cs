using UnityEngine;

/// <summary>The game's assets by name (Resources).</summary>
public static class AssetsDatabase
{
    public static int SavedBlocks { get; private set; }

    /// <summary>Writes the assets' pending saved state (PlayerPrefs) to disk.</summary>
    public static void SaveBlockAssets()
    {
        PlayerPrefs.Save();
        SavedBlocks++;
    }

    public static T GetAsset<T>(string name) where T : Object => Resources.Load<T>(name);
}
