using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// A level's bomb package: the bombs played in turn, each with its prefab, and the level's module count
/// and bomb time.
/// </summary>
[CreateAssetMenu(fileName = "BombsLevelConfigAddressable", menuName = "Configs/BombsLevelConfigAddressable")]
public class BombsLevelConfigAddressable : ScriptableObject
{
    public bool ForceStandartLevel;
    public bool UseBombsExtraTime = true;
    public BombInfo[] allBombsInfo = new BombInfo[0];
    public int modules;
    public float timeBombs;

    [System.Serializable]
    public class BombInfo
    {
        public global::BombInfo bombInfo;
        public AssetReferenceGameObject Prefab;
        public bool IsDummpy;
    }
}
