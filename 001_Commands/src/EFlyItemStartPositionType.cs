/// <summary>
/// Where FlyItemsSpawner spawns its items: at a fixed position (0) or at an anchor's position (1).
/// </summary>
public enum EFlyItemStartPositionType
{
	Position = 0,
	TransformAnchor = 1
}
