/*
 * Instantiates the given prefab through the Zenject container, hands the root's AbstractView its
 * properties and activates it; a root without an AbstractView makes the property assignment throw.
 */
using UI.Framework.Core.Properties;
using UnityEngine;
using Zenject;

namespace UI.Framework.Core.Factory
{
    public class CustomViewFactory : IFactory<IViewProperties, GameObject, AbstractView>
    {
        [Inject] private readonly DiContainer _container;

        public AbstractView Create(IViewProperties viewProperties, GameObject prefab)
        {
            var window = _container.InstantiatePrefab(prefab);
            var viewWindow = window.GetComponent<AbstractView>();
            viewWindow.Properties = viewProperties;
            window.SetActive(true);

            return viewWindow;
        }
    }
}
