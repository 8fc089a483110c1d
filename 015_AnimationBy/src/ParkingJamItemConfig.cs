/*
 * Defines the parking-jam item kinds and a ScriptableObject for one item: its type, move speed,
 * target shape, editor and in-game textures, and length-to-prefab entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ParkingJamItemType
{
    /// <summary>
    /// Red to Yellow are 0 to 3. Block starts a new run at 10, so Horizontal, FourDirect and
    /// SixDirect are 11, 12 and 13.
    /// </summary>
    Red = 0,
    Blue,
    Green,
    Yellow,
    Block = 10,
    Horizontal,
    FourDirect,
    SixDirect,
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

    /// <summary>The cells the item covers, relative to its own cell.</summary>
    [Serializable]
    public class Shape
    {
        public List<Vector2Int> RShape = new List<Vector2Int>();
    }

    public ParkingJamItemType Type;
    public float MoveSpeed = 1.5f;
    public Shape TargetShape;
    public Texture SpriteInEditor;
    
    public Texture SpriteInGame;

    public List<Protatype> Protatypes;
}
