using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's assets, loaded from Resources by their paths once at start.
/// </summary>
public class GameDataBase : MonoBehaviour
{
    public static GameDataBase Instance { get; private set; }

    [SerializeField]
    private string[] m_assetPaths;

    private readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

    public IReadOnlyDictionary<string, Object> Assets => m_assets;

    public bool IsLoaded { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Loads one asset a frame; a path with no asset is logged and left out.
    /// </summary>
    public IEnumerator LoadAssets()
    {
        foreach (string path in m_assetPaths)
        {
            Object asset = Resources.Load(path);
            if (asset == null)
                Debug.LogWarning($"GameDataBase: no asset at \"{path}\"");
            else
                m_assets[path] = asset;
            yield return null;
        }

        IsLoaded = true;
    }
}
