/*
 * Window view listing shop items: Zenject injects the user and presenter, and ShowItems spawns one
 * item view per configured id.
 */
using System.Collections.Generic;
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
        /// <summary>
        /// Ids of the items the shop offers, one item view each.
        /// </summary>
        [SerializeField]
        private List<string> items = new List<string>();
        [Inject]
        private User _user;

        public override string ViewId => WindowIds.ShopWindow;
        
        [Inject]
        private void Construct(ShopPresenter presenter)
        {
            Presenter = presenter;
        }
        
        public void ShowItems()
        {
            foreach (var item in items)
            {
                // Each call adds a fresh set under the container and keeps earlier ones; the
                // prefab needs a ShopItemView, named after its id, which gets the user.
                var itemView = Instantiate(itemPrefab, itemsContainer.transform).GetComponent<ShopItemView>();
                itemView.gameObject.name = item;
                itemView.Construct(_user);
            }
        }
    }
}
