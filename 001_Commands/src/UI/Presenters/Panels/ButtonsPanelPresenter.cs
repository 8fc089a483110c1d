using Model.Item;
using Model.Item.Button;
using Systems.UISystem.Factory;
using UI.Framework;
using UI.Framework.Core;
using UI.Framework.Enums;
using UI.Framework.Settings;
using UI.Views.Panels;
using UI.Windows.Shop;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Presenters.Panels
{
    /// <summary>
    /// Presenter for the button panel that opens the shop through the UIManager.
    /// </summary>
    public class ButtonsPanelPresenter : AbstractPresenter
    {
        private readonly UIManager _uiManager;
        private ButtonsPanelView _view;
        /// <summary>
        /// Holds the panel's subscriptions so they can be disposed together.
        /// </summary>
        private readonly CompositeDisposable _disposables;

        public override void Init(AbstractView view)
        {
        }

        /// <summary>
        /// Takes a UniRx Unit because a click stream carries no value.
        /// </summary>
        private void OnShopButtonClick(Unit unit)
        {
        }

        public override void Destroy()
        {
        }
    }
}
