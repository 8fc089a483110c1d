/*
 * Builds a view from its id: the views config gives the resource name, the prefab factory supplies
 * the prefab, and the container instantiates it. The instance is returned inactive and without
 * properties, so the caller must set them and activate it.
 */
using UI.Framework.Core.Factory.Config;
using UnityEngine;
using Zenject;

namespace UI.Framework.Core.Factory
{
    public class ViewFactory : IFactory<string, AbstractView>
    {
        private readonly PrefabFactory _prefabFactory;
        private readonly ViewsConfig _viewsConfig;
        private readonly DiContainer _container;

        public ViewFactory(PrefabFactory prefabFactory, ViewsConfig viewsConfig, DiContainer container)
        {
            _prefabFactory = prefabFactory;
            _viewsConfig = viewsConfig;
            _container = container;
        }

        public AbstractView Create(string param)
        {
            var config = _viewsConfig.GetViewConfigData(param);

            var prefab = _prefabFactory.GetViewPrefab(config.ResourceName);
            // Through the container, so the view's [Inject] Construct receives its presenter.
            var gameObject = _container.InstantiatePrefab(prefab);
            var viewWindow = gameObject.GetComponent<AbstractView>();

            // Left inactive, so Start waits until the view is set up and shown.
            gameObject.SetActive(false);

            return viewWindow;
        }
    }
}
