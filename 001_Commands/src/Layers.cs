/*
 * Holds the project's layer names with their indices, which the static constructor resolves once,
 * and sets a layer down a whole hierarchy.
 */
using UnityEngine;

public static class Layers
{
	
	public const string DEFAULT = "Default";
	/// <summary>
	/// Each index is -1 when the project defines no layer of that name.
	/// </summary>
	public static readonly int DEFAULT_INDEX;
    
	public const string UI = "UI";
	public static readonly int UI_INDEX;
    
	public const string UI3D = "UI3D";
	public static readonly int UI3D_INDEX;
    
	public const string BOMB = "Bomb";
	public static readonly int BOMB_INDEX;
    
	public const string FLY_ITEM = "FlyItem";
	public static readonly int FLY_ITEM_INDEX;
    
	public const string HOURGLASS = "Hourglass";
	public static readonly int HOURGLASS_INDEX;
    
	public const string HOURGLASS_BALL = "HourglassBall";
	public static readonly int HOURGLASS_BALL_INDEX;
    
	public const string TRANSPARENT_FX = "TransparentFX";
	public static readonly int TRANSPARENT_FX_INDEX;

	
	/// <summary>
	/// Recurses depth first through the transform's children, so every descendant gets the layer,
	/// inactive ones included.
	/// </summary>
	public static void SetLayerOnAll(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform)
			SetLayerOnAll(child.gameObject, layer);
	}
	
	
	/// <summary>
	/// Runs before any index field is first read, and it is the only place where the readonly
	/// statics can be assigned.
	/// </summary>
	static Layers()
	{
		DEFAULT_INDEX = LayerMask.NameToLayer(DEFAULT);
		UI_INDEX = LayerMask.NameToLayer(UI);
		UI3D_INDEX = LayerMask.NameToLayer(UI3D);
		BOMB_INDEX = LayerMask.NameToLayer(BOMB);
		FLY_ITEM_INDEX = LayerMask.NameToLayer(FLY_ITEM);
		HOURGLASS_INDEX = LayerMask.NameToLayer(HOURGLASS);
		HOURGLASS_BALL_INDEX = LayerMask.NameToLayer(HOURGLASS_BALL);
		TRANSPARENT_FX_INDEX = LayerMask.NameToLayer(TRANSPARENT_FX);
	}
}
