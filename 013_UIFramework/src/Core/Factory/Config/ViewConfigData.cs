using System;

namespace UI.Framework.Core.Factory.Config
{
    /// <summary>
    /// One view of the config: its id and the Resources path of its prefab.
    /// </summary>
    [Serializable]
    public class ViewConfigData
    {
        public string Id;
        public string ResourceName;
    }
}
