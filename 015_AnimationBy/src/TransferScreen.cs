using UnityEngine;

/// <summary>The screen shown while the game moves between the menu and a level.</summary>
public class TransferScreen : MonoBehaviour
{
}
