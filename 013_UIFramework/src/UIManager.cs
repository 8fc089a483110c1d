using System;
using System.Collections.Generic;
using System.Linq;
using UI.Framework.Core;
using UI.Framework.Core.Factory;
using UI.Framework.Core.Properties;
using UI.Framework.Core.Windows;
using UI.Framework.Signals;
using UnityEngine;
using Zenject;

namespace UI.Framework
{
    public partial class UIManager : MonoBehaviour
    {
        /// <summary>
        /// Prefabs searched by ViewId; the first match wins if ids repeat.
        /// </summary>
        [SerializeField] private List<AbstractView> views;

        [SerializeField] private Transform panelsLayer;

        [SerializeField] private Transform windowsLayer;

        [SerializeField] private GameObject fade;

        /// <summary>
        /// Created in Awake, so signals handled before Awake would find it null.
        /// </summary>
        private List<AbstractView> _openingViews;
        private SignalBus _signalBus;
        private ViewFactory _viewFactory;

        [Inject]
        private void Initialize(SignalBus signalBus, ViewFactory viewsFactory)
        {
            _signalBus = signalBus;
            _viewFactory = viewsFactory;
            // Every view fired through ViewCreatedSignal is parented, initialized and tracked
            // here.
            _signalBus.Subscribe<ViewCreatedSignal>(OnViewCreated);
        }

        private void OnViewCreated(ViewCreatedSignal signal)
        {
            signal.View.CloseEvent += OnViewClosed;
            // A view that is not a WindowView is placed on the panels layer.
            signal.View.transform.SetParent(signal.View is WindowView
                ? windowsLayer
                : panelsLayer);
            signal.View.Initialize();

            _openingViews.Add(signal.View);

            // Any open window shows the fade; OnViewClosed hides it when the count returns to
            // zero.
            if (signal.View is WindowView)
                fade.SetActive(true);
        }

        private void Awake()
        {
            _openingViews = new List<AbstractView>();
        }

        /// <summary>
        /// Counts tracked windows only; panels never keep the fade on.
        /// </summary>
        private int GetOpenWindowsCount
        {
            get
            {
                var openWindowsCount = 0;
                _openingViews.ForEach(view =>
                {
                    if (view is WindowView)
                        openWindowsCount++;
                });
                return openWindowsCount;
            }
        }

        #region Windows

        public void ShowWindow(string windowId)
        {
            _viewFactory.Create(windowId);
        }

        public void ShowWindow<T>(string windowId, T properties) where T : IWindowProperties
        {
            // Only one instance of each window id may be open at once.
            if (IsWindowOpened(windowId))
            {
                Debug.LogError("Attempt to open multiple instances of window " + windowId);
                return;
            }

            CreateView(windowId, properties);
        }

        #endregion

        #region Panels

        public void ShowPanel(string panelId)
        {
            _viewFactory.Create(panelId);
        }

        public void ShowPanel<T>(string panelId, T properties) where T : IPanelProperties
        {
            PanelsReplacementLogic(panelId, properties);

            CreateView(panelId, properties);
        }

        public void UpdatePanel<T>(string panelId, T properties) where T : IPanelProperties
        {
            // Matches by ViewId alone, so a window with the same id would be found too.
            var opennedPanel = _openingViews.FirstOrDefault(view => view.ViewId == panelId) as IView;
            if (opennedPanel is null)
                return;

            opennedPanel.Properties = properties;
            opennedPanel.Initialize();
        }

        #endregion

        private void CreateView<T>(string viewId, T properties) where T : IViewProperties
        {
            // Ids missing from views are logged and nothing is created.
            var prefab = views.FirstOrDefault(prefabView => prefabView.ViewId == viewId);
            if (prefab is null)
            {
                Debug.LogError("Can't find view with id " + viewId);
                return;
            }

            var view = Instantiate(prefab);

            view.Properties = properties;

            // Kept inactive until the signal handler parents and initializes it.
            view.gameObject.SetActive(false);
            _signalBus.Fire(new ViewCreatedSignal { View = view });
        }

        private void OnViewClosed(IView view)
        {
            // Called from AbstractView.Destroy, also after CloseWindow has already removed it; a
            // second Remove just returns false.
            _openingViews.Remove(view as AbstractView);

            // The handler is unhooked only once no window is left open.
            if (GetOpenWindowsCount != 0)
                return;

            fade.SetActive(false);
            view.CloseEvent -= OnViewClosed;
        }

        public void CloseWindow(string windowId)
        {
            var window = _openingViews.FirstOrDefault(view =>
                view is WindowView && view.ViewId == windowId);
            if (window is null)
            {
                Debug.LogError("Can't find window with id " + windowId);
                return;
            }

            _openingViews.Remove(window);
            window.Destroy();
        }
    }
}
