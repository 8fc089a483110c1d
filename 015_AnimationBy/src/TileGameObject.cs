using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Tilemaps;
using static Modules.Bioshok.Tile;

[CreateAssetMenu(menuName = "ScriptableObjects/TileGameObject")]
public class TileGameObject : UnityEngine.Tilemaps.Tile
{
    [SerializeField] public GameObject Prefab; // Represents the GameObject instantiated at the location of the current tile
    [SerializeField, Header("Bioshok Special")] 
    public PointType Type; // Represents the type of the current tile
    [SerializeField, Header("Bioshok Special")] 
    public bool IsEmptyDot; // Means that the current tile not used by tilemap
    /// <summary>
    /// Keeps values saved under the old name LineColor loading into this field, so keep it while
    /// such assets exist.
    /// </summary>
    [SerializeField, FormerlySerializedAs("LineColor")]
    public Color DotColor; // Interactable line default color
}
