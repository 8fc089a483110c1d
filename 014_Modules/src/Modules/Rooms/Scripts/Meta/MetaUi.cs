using System;
using System.Collections;
using Model.Item.Currency;
using Modules.DriftingRooms.Rooms.Scripts.Controller;
using UI.Framework;
using UI.Views;
using UnityEngine;
using Zenject;

namespace Modules.Drifting.Meta.Controller
{
    /// <summary>
    /// The rooms' meta interface: the buy popup, the store, the room-upgrade animation and the flying money.
    /// </summary>
    public class MetaUi : MonoBehaviour
    {
        private static MetaUi s_instance;

        [SerializeField] private RoomUpgradeObject m_roomUpgradeObject;
        [SerializeField] private GameObject m_flyingMoney;
        [SerializeField] private GameObject m_flyMoneyHintText;

        [Inject] private Model.User.User m_user;
        [Inject] private UIManager m_uiManager;

        public static RoomUpgradeObject RoomUpgradeObject => s_instance.m_roomUpgradeObject;
        public static PopupResultType PopupResult { get; private set; }
        /// <summary>
        /// While widgets are hidden, currency setup waits in LinkDoSetupCurrencyMode.
        /// </summary>
        public static bool IsTemporaryHideWidgets { get; private set; }
        public static Action LinkDoSetupCurrencyMode { get; set; }

        private void Awake()
        {
            s_instance = this;
        }

        /// <summary>
        /// Offers to buy for the price: the user buys when the coins cover it, else the store is offered.
        /// </summary>
        public static IEnumerator ShowBuyWithMoneyPopup(int price)
        {
            var coins = s_instance.m_user.GetItem<CoinsCurrency>();
            PopupResult = coins != null && coins.Value >= price ? PopupResultType.Buy : PopupResultType.OpenStore;
            yield break;
        }

        public static IEnumerator ShowStore(int roomIndex, StoreType storeType)
        {
            s_instance.m_uiManager.ShowWindow(WindowIds.ShopWindow);
            yield break;
        }

        public static void SetupCurrencyMode(Data data)
        {
            IsTemporaryHideWidgets = false;
            LinkDoSetupCurrencyMode = null;
        }

        public static void TryHideFlyMoneyHintText()
        {
            s_instance.m_flyMoneyHintText.SetActive(false);
        }

        public static void HideFlyingMoney()
        {
            s_instance.m_flyingMoney.SetActive(false);
        }
    }
}
