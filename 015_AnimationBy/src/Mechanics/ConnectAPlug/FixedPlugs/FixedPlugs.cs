/*
 * Runs a plug puzzle in which each fixed plug is dragged into place. StartModule hands every plug
 * this module, the drag settings and the insert settings, and makes it clickable; inserts are
 * reported back through a static event on FixedPlug. When Interact receives one of these plugs,
 * clicking is turned off for all of them. Each insert turns clicking off for that plug, and the
 * module completes once every plug reports being inserted. DeactivateModule drops the event
 * handler.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mechanics.ConnectAPlug.FixedPlugs
{
    public class FixedPlugs : GameModeModule, IPlugZoomState
    {
        [Header("Scene References")]
        [SerializeField] private List<FixedPlug> m_fixedPlugs;

        [Header("Settings")]
        [SerializeField] private PlugDragSettings m_plugDragSettings;
        [SerializeField] PlugInsertSettings m_plugInsertSettings;
        
        public override ModuleType ModuleType => ModuleType.FixedPlugs;

        public ZoomState ZoomState => CurZoomState;

        public override void StartModule()
        {
            base.StartModule();

            // Removing before adding keeps a second start from subscribing twice, which would run
            // OnPlugInsert twice for each insert.
            FixedPlug.OnPlugInsert -= OnPlugInsert;
            FixedPlug.OnPlugInsert += OnPlugInsert;
            foreach (FixedPlug plug in m_fixedPlugs)
            {
                plug.InitPlug(this, m_plugDragSettings, m_plugInsertSettings);
                plug.clickEnabled = true;
            }
        }
        
        public override void DeactivateModule()
        {
            base.DeactivateModule();
            
            FixedPlug.OnPlugInsert -= OnPlugInsert;
        }

        protected override void Interact(GameObject interactObject)
        {
            if (m_fixedPlugs.Find(plug => plug.gameObject == interactObject) != null)
                DisablePlugs();
        }

        private void DisablePlugs()
        {
            foreach (FixedPlug plug in m_fixedPlugs)
            {
                plug.clickEnabled = false;
            }
        }

        private GameObject[] GetGameObjectsArray()
        {
            return m_fixedPlugs.Select(socket => socket.gameObject).ToArray();
        }

        private void OnPlugInsert(FixedPlug plug)
        {
            plug.clickEnabled = false;
            // The completed flag stops a later insert from completing the module again.
            if (!completed && m_fixedPlugs.All(p => p.IsInserted))
                CompletedModule();
        }
    }
}
