/*
 * Shop item view that only stores the user handed to it by Construct.
 */
using TMPro;
using UnityEngine;

namespace UI.Views.Windows.Shop
{
    public class ShopItemView : MonoBehaviour
    {
        private Model.User.User _user;

        public void Construct(Model.User.User user)
        {
            _user = user;
        }
    }
}
