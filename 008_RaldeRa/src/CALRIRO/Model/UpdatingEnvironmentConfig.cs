/*
 * A Unity asset, created from the editor asset menu, holding level-to-prefab pairs that Odin
 * Inspector shows as a table.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CALRIRO.Model
{
    [CreateAssetMenu(fileName = "UpdatingEnvironmentConfig", menuName = "CALRIRO/Configs/UpdatingEnvironmentConfig")]
    public class UpdatingEnvironmentConfig : ScriptableObject
    {
        [TableList]
        public List<LevelItem> levelItems;

        [Serializable]
        public class LevelItem
        {
            /// <summary>
            /// Fixes the level column at 70 pixels in that table.
            /// </summary>
            [TableColumnWidth(70)]
            public int m_level;
            public GameObject m_prefab;
        }
    }
}
