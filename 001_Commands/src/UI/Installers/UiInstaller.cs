/*
 * Binds the UI services into the Zenject container. It declares the view created and view closed
 * signals, and exposes the scene's UIManager component and the views config asset as instances.
 * The two factories are single shared instances, while each presenter type resolves fresh.
 */
using UI.Framework;
using UI.Framework.Core.Factory;
using UI.Framework.Core.Factory.Config;
using UI.Framework.Signals;
using UI.Presenters.Panels;
using UI.Presenters.Windows.Shop;
using UnityEngine;
using Zenject;

namespace UI.Installers
{
    public class UiInstaller : MonoInstaller
    {
        [SerializeField] private GameObject uiManager;
        [SerializeField] private ViewsConfig viewsConfig;

        public override void InstallBindings()
        {
            Container.DeclareSignal<ViewCreatedSignal>();
            Container.DeclareSignal<ViewClosedSignal>();
            // GetComponent runs once, at install time. The uiManager object must be assigned in
            // the inspector and must carry a UIManager.
            Container.Bind<UIManager>().FromInstance(uiManager.GetComponent<UIManager>());
            Container.Bind<ViewsConfig>().FromInstance(viewsConfig);
            Container.Bind<PrefabFactory>().AsSingle();
            Container.Bind<ViewFactory>().AsSingle();
            // One presenter per view.
            Container.Bind<ButtonsPanelPresenter>().AsTransient();
            Container.Bind<CoinsPanelPresenter>().AsTransient();
            Container.Bind<NotificationPanelPresenter>().AsTransient();
            Container.Bind<ShopPresenter>().AsTransient();
        }
    }
}
