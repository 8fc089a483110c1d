using UnityEngine;

/// <summary>
/// One item that FlyItemsSpawner flies to the UI; a prefab with the item's image.
/// </summary>
public class FlyItemToUI : MonoBehaviour
{
}
