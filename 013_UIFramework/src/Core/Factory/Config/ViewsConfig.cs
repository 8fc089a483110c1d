using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UI.Framework.Core.Factory.Config
{
    /// <summary>
    /// The views the factory can build, found by id.
    /// </summary>
    public class ViewsConfig : ScriptableObject
    {
        [SerializeField] private List<ViewConfigData> views = new List<ViewConfigData>();

        public ViewConfigData GetViewConfigData(string id)
        {
            return views.FirstOrDefault(view => view.Id == id);
        }
    }
}
