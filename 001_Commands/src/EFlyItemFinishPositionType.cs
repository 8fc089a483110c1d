/// <summary>
/// Where FlyItemsSpawner's items land: at a fixed position (0) or on a UI element (1).
/// </summary>
public enum EFlyItemFinishPositionType
{
	FixedPosition = 0,
	UIElement = 1
}
