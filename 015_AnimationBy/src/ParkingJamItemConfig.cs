using System;
using System.Collections.Generic;
using UnityEngine;

public enum ParkingJamItemType
{
    Red = 0,
    Blue,
    Green,
    Yellow,
    /// <summary>
    /// Colors are 0 to 3 and Block is pinned at 10. Values are stored as numbers, so keep them when
    /// editing.
    /// </summary>
    Block = 10,
}

[CreateAssetMenu(menuName = "ScriptableObjects/ParkingJamItemConfig")]
public class ParkingJamItemConfig : ScriptableObject
{
    [Serializable]
    public class Protatype
    {
        public int Length;
        public GameObject Item;
    }

    public ParkingJamItemType Type;
    public Texture SpriteInEditor;
    
    public Texture SpriteInGame;

    public List<Protatype> Protatypes;
}
