using UnityEngine;

namespace MyOrderPoint
{
    /// <summary>
    /// Drag input of the workshop's interface; a screen open over it makes it ignore drags.
    /// </summary>
    public class UIDragAndDrop : MonoBehaviour
    {
        public bool IgnoreDrag { get; set; }
    }
}
