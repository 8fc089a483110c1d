using UnityEngine;

namespace Modules.Rooms.Scripts.UI
{
    /// <summary>
    /// The coins shown beside the room's upgrade button.
    /// </summary>
    public class CoinsRoomView : MonoBehaviour
    {
    }
}
