using UnityEngine;

namespace MatchCables
{ 
    /// <summary>
    /// Holds the magnetization settings and the plug currently seated here, or null when empty.
    /// </summary>
    public class Slot : MonoBehaviour
    { 
        [SerializeField]
        private SlotMagnetizationSettings magnetizationSettings; 
        private Plug plug;
        public SlotMagnetizationSettings MagnetizationSettings => magnetizationSettings;
        public Plug Plug { get => plug; set => plug = value; } 
    }
}
