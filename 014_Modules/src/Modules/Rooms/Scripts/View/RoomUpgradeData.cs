using System;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.Rooms.Scripts.View
{
    [Serializable]
    public class RoomUpgradeData
    {
        [SerializeField] private List<GameObject> m_objectsForDisable;
        [SerializeField] private List<GameObject> m_objectsForEnable;
        [SerializeField] private List<ChangeData> m_objectsForChange;

        public void Upgrade()
        {
        }

        /// <summary>
        /// Reads the first enabled object, so m_objectsForEnable must hold at least one entry or
        /// this throws.
        /// </summary>
        public Vector3 GetUpgradePosition()
        {
            return m_objectsForEnable[0].transform.position;
         }


        [Serializable]
        public class ChangeData
        {
            [SerializeField] private GameObject m_objectForDisable;
            [SerializeField] private GameObject m_objectForEnable;

            public void Change()
            {
            }

            public Vector3 GetPos()
            {
                // Throws when no object to enable is assigned.
                return m_objectForEnable.transform.position;
            }
        }
    }
}
