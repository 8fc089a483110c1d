/*
 * Base for every UI view: Zenject supplies the signal bus, Initialize wires the optional close
 * button to fire a ViewClosedSignal carrying the view's config, and Destroy notifies CloseEvent
 * listeners once, ends the presenter and removes the game object.
 */
using System;
using UI.Framework.Core.Properties;
using UI.Framework.Signals;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace UI.Framework.Core
{
    public abstract class AbstractView : MonoBehaviour, IView
    {
        [SerializeField] private Button closeButton;
        protected IPresenter Presenter;
        private SignalBus _signalBus;
        private IDisposable _closeSubscription;

        [Inject]
        private void Construct(SignalBus signalBus)
        {
            _signalBus = signalBus;
        }

        public abstract string ViewId { get; }

        public IViewProperties Properties { protected get; set; }
        public event Action<IView> CloseEvent;

        /// <summary>
        /// Called again on each UpdatePanel; the close button keeps one click subscription.
        /// </summary>
        public virtual void Initialize()
        {
            _closeSubscription?.Dispose();
            // Properties is read at click time, so the signal carries whichever properties were
            // set most recently.
            _closeSubscription = closeButton?.OnClickAsObservable()
                .Subscribe(_ => _signalBus.Fire(new ViewClosedSignal(Properties.ViewConfig)));
        }

        private void Start()
        {
            Presenter?.Init(this);
        }

        public virtual void Destroy()
        {
            Debug.LogWarning("destroy " + ViewId);
            CloseEvent?.Invoke(this);
            // Clearing the handlers means a second Destroy call notifies nobody.
            CloseEvent = null;

            Presenter?.Destroy();
            Destroy(gameObject);
        }
    }
}
