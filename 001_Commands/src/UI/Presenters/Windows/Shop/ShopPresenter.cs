/*
 * Presenter for the shop window. Init casts the view to ShopView and has it show its items.
 */
using UI.Framework.Core;
using UI.Views.Windows.Shop;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Presenters.Windows.Shop
{
    public class ShopPresenter : AbstractPresenter
    {
        private ShopView _view;

        public override void Init(AbstractView view)
        {
            _view = (ShopView)view;
            _view.ShowItems();
        }
    }
}
