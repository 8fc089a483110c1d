/*
 * Wires the buttons panel's shop button to open the shop window through the injected UIManager.
 * Init must run before Destroy, and Destroy disposes the click subscription so the button no
 * longer calls back.
 */
using Model.Item;
using UI.Framework;
using UI.Framework.Core;
using UI.Views;
using UI.Views.Panels;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace UI.Presenters.Panels
{
    public class ButtonsPanelPresenter : AbstractPresenter
    {
        [Inject] private readonly UIManager _uiManager;
        private ButtonsPanelView _view;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public override void Init(AbstractView view)
        {
            // The cast throws when handed any other view type.
            _view = (ButtonsPanelView)view;
            _view.ShopButton.OnClickAsObservable().Subscribe(OnShopButtonClick).AddTo(_disposables);
        }

        private void OnShopButtonClick(Unit unit)
        {
            _uiManager.ShowWindow(WindowIds.ShopWindow);
        }

        public override void Destroy()
        {
            _disposables.Dispose();
        }
    }
}
