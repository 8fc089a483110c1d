/*
 * Holds the inspector-set changes for one room upgrade step, namely the objects to hide, show or
 * swap, along with reputation values. Upgrade only toggles active flags and changes no other
 * state. GetUpgradePosition takes its point from the first object in the enable list.
 */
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
        [SerializeField] private int m_reputationToUnlock;
        [SerializeField] private bool m_isReward;
        [SerializeField] private int m_reputationReward;

        /// <summary>
        /// The room stays locked while the reputation is at or below this.
        /// </summary>
        public int ReputationToUnlock => m_reputationToUnlock;
        /// <summary>
        /// A reward upgrade is unlocked by a rewarded video; placing all decor of a locked room
        /// then gives ReputationReward.
        /// </summary>
        public bool IsReward => m_isReward;
        public int ReputationReward => m_reputationReward;

        public void Upgrade()
        {
            // Disabling runs before enabling, so an object placed in both lists ends up active.
            foreach (GameObject item in m_objectsForDisable)
                item.SetActive(false);
            foreach (GameObject item in m_objectsForEnable)
                item.SetActive(true);
            foreach (ChangeData change in m_objectsForChange)
                change.Change();
        }

        public Vector3 GetUpgradePosition()
        {
            // This throws ArgumentOutOfRangeException when the enable list is empty.
            return m_objectsForEnable[0].transform.position;
         }


        [Serializable]
        public class ChangeData
        {
            [SerializeField] private GameObject m_objectForDisable;
            [SerializeField] private GameObject m_objectForEnable;

            /// <summary>
            /// If both fields point at the same object, that object ends up active because enabling
            /// runs last.
            /// </summary>
            public void Change()
            {
                m_objectForDisable.SetActive(false);
                m_objectForEnable.SetActive(true);
            }

            /// <summary>
            /// This returns the position of the object that Change shows, not the one it hides.
            /// </summary>
            public Vector3 GetPos()
            {
                return m_objectForEnable.transform.position;
            }
        }
    }
}
