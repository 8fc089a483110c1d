using System.Collections.Generic;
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
        public Vector3 Position => transform.position;
        public bool HasPlug => plug != null;
        public IEnumerable<Plug> Plugs => plug == null ? new Plug[0] : new[] { plug };

        /// <summary>A plug laid out in the slot sits in it from the start.</summary>
        private void Awake()
        {
            plug = GetComponentInChildren<Plug>();
            if (plug != null)
                plug.Slot = this;
        }

        /// <summary>The plug goes into the slot and plays its plug animation.</summary>
        public void AddPlug(Plug newPlug)
        {
            plug = newPlug;
            newPlug.Slot = this;
            newPlug.transform.SetParent(transform);
            newPlug.PlayPlugAnimation(this);
        }

        /// <summary>The plug leaves the slot and plays its unplug animation.</summary>
        public void RemovePlug(Plug oldPlug)
        {
            if (plug != oldPlug)
                return;
            plug = null;
            oldPlug.Slot = null;
            oldPlug.PlayUnplugAnimation();
        }
    }
}
