using UI.Framework.Core.Factory.Config;
using UnityEngine;
using Zenject;

namespace UI.Framework.Core.Factory
{
    /// <summary>
    /// Builds a view by id from the config's resource name and returns it inactive.
    /// </summary>
    public class ViewFactory : IFactory<string, AbstractView>
    {
        private readonly PrefabFactory _prefabFactory;
        private readonly ViewsConfig _viewsConfig;

        public ViewFactory(PrefabFactory prefabFactory, ViewsConfig viewsConfig)
        {
            _prefabFactory = prefabFactory;
            _viewsConfig = viewsConfig;
        }

        public AbstractView Create(string param)
        {
            // The id must be present in ViewsConfig, because config is used without a null check.
            var config = _viewsConfig.GetViewConfigData(param);

            var prefab = _prefabFactory.GetViewPrefab(config.ResourceName);
            var gameObject = Object.Instantiate(prefab);
            var viewWindow = gameObject.GetComponent<AbstractView>();

            // Left inactive so Awake-time setup and Start wait until the caller activates it.
            gameObject.SetActive(false);

            return viewWindow;
        }
    }
}
