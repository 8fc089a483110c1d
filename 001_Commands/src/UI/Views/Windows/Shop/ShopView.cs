using UI.Presenters.Windows.Shop;
using UI.Framework.Core.Windows;
using UnityEngine;
using Zenject;
using Model.User;

namespace UI.Views.Windows.Shop
{
    public class ShopView : WindowView
    {
        [SerializeField]
        private GameObject itemPrefab;
        [SerializeField]
        private GameObject itemsContainer;

        public override string ViewId => null;
        
        /// <summary>
        /// Zenject calls this private method after creating the view because of [Inject], and
        /// reflection reaches private members.
        /// </summary>
        [Inject]
        private void Construct(ShopPresenter presenter)
        {
      
        }
        
        public void ShowItems()
        {

        }
    }
}
