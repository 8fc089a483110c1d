/*
 * Opens, tracks and closes the scene's views. ShowWindow and ShowPanel go through CreateView,
 * which builds an inactive view via ViewFactory, gives it properties holding its config and fires
 * a ViewCreatedSignal; OnViewCreated then parents it by kind, activates, initializes and records
 * it in _openingViews, raising the fade for windows. Closing, by CloseWindow, panel replacement or
 * a close button's ViewClosedSignal, removes the view from the list before calling its Destroy,
 * whose CloseEvent reaches OnViewClosed, which drops the fade once no windows remain. Popups and
 * the menu screen are found in the scene rather than built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Framework.Core;
using UI.Framework.Core.Factory;
using UI.Framework.Core.Factory.Config;
using UI.Framework.Core.Properties;
using UI.Framework.Core.Windows;
using UI.Framework.Signals;
using UnityEngine;
using Zenject;

namespace UI.Framework
{
    public partial class UIManager : MonoBehaviour
    {
        [SerializeField] private List<AbstractView> views;

        [SerializeField] private Transform panelsLayer;

        [SerializeField] private Transform windowsLayer;

        [SerializeField] private GameObject fade;

        /// <summary>
        /// Views currently shown, in opening order; created in Awake, so every other member assumes
        /// Awake has run.
        /// </summary>
        private List<AbstractView> _openingViews;
        private SignalBus _signalBus;
        private ViewFactory _viewFactory;
        private ViewsConfig _viewsConfig;

        [Inject]
        private void Initialize(SignalBus signalBus, ViewFactory viewsFactory, ViewsConfig viewsConfig)
        {
            _signalBus = signalBus;
            _viewFactory = viewsFactory;
            _viewsConfig = viewsConfig;
            // Every view fired through ViewCreatedSignal is parented, activated, initialized and
            // tracked here.
            _signalBus.Subscribe<ViewCreatedSignal>(OnViewCreated);
            _signalBus.Subscribe<ViewClosedSignal>(OnViewClosedSignal);
        }

        private void OnViewCreated(ViewCreatedSignal signal)
        {
            // Subscribing here lets a view's own Destroy report back to OnViewClosed.
            signal.View.CloseEvent += OnViewClosed;
            signal.View.transform.SetParent(signal.View is WindowView
                ? windowsLayer
                : panelsLayer);
            signal.View.gameObject.SetActive(true);
            // Initialize runs after activation and after CreateView set Properties, which the
            // close button reads.
            signal.View.Initialize();

            _openingViews.Add(signal.View);

            if (signal.View is WindowView)
                fade.SetActive(true);
        }

        private void Awake()
        {
            _openingViews = new List<AbstractView>();
        }

        /// <summary>
        /// Counts tracked windows only; with two windows and one panel open it returns 2.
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
            ShowWindow(windowId, new WindowProperties());
        }

        public bool IsWindowOpened(string windowId)
        {
            return _openingViews.Any(view => view is WindowView && view.ViewId == windowId);
        }

        public void ShowWindow<T>(string windowId, T properties) where T : IWindowProperties
        {
            // Only one instance per window id; a repeat call logs and returns without creating
            // anything.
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
            ShowPanel(panelId, new PanelProperties());
        }

        public void ShowPanel<T>(string panelId, T properties) where T : IPanelProperties
        {
            // Runs before CreateView so the old panel is gone before the new one is tracked.
            PanelsReplacementLogic(panelId, properties);

            CreateView(panelId, properties);
        }

        /// <summary>
        /// An open panel of the same id gives way to the new one.
        /// </summary>
        private void PanelsReplacementLogic<T>(string panelId, T properties) where T : IPanelProperties
        {
            var openedPanel = _openingViews.FirstOrDefault(view => !(view is WindowView) && view.ViewId == panelId);
            if (openedPanel is null)
                return;

            // Dropping it first makes the Remove in the CloseEvent callback a no-op.
            _openingViews.Remove(openedPanel);
            openedPanel.Destroy();
        }

        public void UpdatePanel<T>(string panelId, T properties) where T : IPanelProperties
        {
            // Matches the first tracked view with the id, window or panel; nothing happens if none
            // is open.
            var openedPanel = _openingViews.FirstOrDefault(view => view.ViewId == panelId);
            if (openedPanel is null)
                return;

            properties.ViewConfig = _viewsConfig.GetViewConfigData(panelId);
            openedPanel.Properties = properties;
            // Re-running Initialize replaces the close-button subscription; the view is neither
            // recreated nor reparented.
            openedPanel.Initialize();
        }

        #endregion

        private void CreateView<T>(string viewId, T properties) where T : IViewProperties
        {
            // Ids missing from the views config are logged and nothing is created.
            var config = _viewsConfig.GetViewConfigData(viewId);
            if (config is null)
            {
                Debug.LogError("Can't find view with id " + viewId);
                return;
            }

            var view = _viewFactory.Create(viewId);

            properties.ViewConfig = config;
            view.Properties = properties;

            view.gameObject.SetActive(false);
            // The subscriber, OnViewCreated, finishes setup and starts tracking the view.
            _signalBus.Fire(new ViewCreatedSignal { View = view });
        }

        private void OnViewClosed(IView view)
        {
            _openingViews.Remove(view as AbstractView);

            if (GetOpenWindowsCount != 0)
                return;

            fade.SetActive(false);
            view.CloseEvent -= OnViewClosed;
        }

        /// <summary>
        /// A view's close button closes the open view of the signal's id.
        /// </summary>
        private void OnViewClosedSignal(ViewClosedSignal signal)
        {
            // Matched by config id against any tracked view; an unknown or already closed id is
            // ignored.
            var view = _openingViews.FirstOrDefault(openView => openView.ViewId == signal.ViewConfig.Id);
            if (view is null)
                return;

            _openingViews.Remove(view);
            view.Destroy();
        }

        #region Popups

        /// <summary>
        /// Shows the scene's popup of the type; the caller gets it before it is seen.
        /// </summary>
        public T ShowPopup<T>(PopupType type, Action<T> onShown = null) where T : Popup
        {
            // Searches inactive objects too; First throws InvalidOperationException when no popup
            // of that class has the given Type.
            var popup = FindObjectsOfType<T>(true).First(p => p.Type == type);
            // The callback runs before activation, so its setup is in place when the popup becomes
            // active.
            onShown?.Invoke(popup);
            popup.gameObject.SetActive(true);
            return popup;
        }

        public void ShowPopup(PopupType type, Action<ToolAcquisitionPopup> onShown) => ShowPopup<ToolAcquisitionPopup>(type, onShown);

        /// <summary>
        /// Shows the popup of the type and waits until it is closed.
        /// </summary>
        public System.Collections.IEnumerator ShowPopupAsync<T>(PopupType type) where T : Popup
        {
            var popup = ShowPopup<T>(type);
            // Must run as a coroutine; it finishes once the popup's own active flag turns false.
            yield return new WaitWhile(() => popup.gameObject.activeSelf);
        }

        /// <summary>
        /// Shows the screen growing from nothing to its size.
        /// </summary>
        public void ShowWithScale(UiScreen screen)
        {
            // Uses the first MenuScreen in the scene, active or not, and throws if there is none.
            var menu = FindObjectsOfType<MenuScreen>(true).First();
            menu.mainScreen.SetActive(true);
            menu.mainScreen.transform.localScale = Vector3.zero;
            // DOTween grows it from zero to full scale over 0.3 seconds.
            DG.Tweening.ShortcutExtensions.DOScale(menu.mainScreen.transform, Vector3.one, 0.3f);
        }

        /// <summary>
        /// Hides a window of the scene (one the views factory did not make) and stops tracking it.
        /// </summary>
        public void HideAndRemoveWindow(MonoBehaviour window)
        {
            _openingViews.Remove(window as AbstractView);
            window.gameObject.SetActive(false);
        }

        #endregion

        public void CloseWindow(string windowId)
        {
            var window = _openingViews.FirstOrDefault(view =>
                view is WindowView && view.ViewId == windowId);
            // Unknown ids are logged as errors, unlike OnViewClosedSignal, which ignores them
            // silently.
            if (window is null)
            {
                Debug.LogError("Can't find window with id " + windowId);
                return;
            }

            // Removed before Destroy, so the view is untracked when OnViewClosed counts the
            // remaining windows.
            _openingViews.Remove(window);
            window.Destroy();
        }
    }
}
