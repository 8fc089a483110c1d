/*
 * Asset mapping level numbers to gift configs by array position.
 */
using UnityEngine;

[CreateAssetMenu()]
public class ObjectLevelConfig : ScriptableObject
{
    public LevelObject[] Configs;

    public int MaxLevel => Configs.Length;

    public LevelObject GetConfig(int levelNumber)
    {
        // Numbers past the end reuse the last entry, so level 12 with 10 configs gets Configs[9].
        LevelObject conf = Configs[Mathf.Min(Configs.Length - 1, levelNumber)];
        return conf;
    }
    
    #region Object Info Class

    [System.Serializable]
    public class LevelObject
    {
        [SerializeField] public int LevelNumber;
        [SerializeField] public GiftConfig GiftConfig;
    }
    #endregion
}
