using UnityEngine;

namespace UI.Framework.Core.Factory.Config
{
    /// <summary>
    /// Loads the views' prefabs from Resources.
    /// </summary>
    public class PrefabFactory
    {
        public GameObject GetViewPrefab(string resourceName)
        {
            return Resources.Load<GameObject>(resourceName);
        }
    }
}
