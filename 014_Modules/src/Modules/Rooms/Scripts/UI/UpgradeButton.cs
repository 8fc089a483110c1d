/*
 * Shows the upgrade price of the active room, or a free marker. Initialize must come before Setup,
 * because Setup reads the stored room view. Pressing it plays a button sound and, for the first
 * two upgrades only, runs the upgrade action.
 */
using Modules.Rooms.Scripts.View;
using TMPro;
using UI;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Modules.Rooms.Scripts.UI
{
    public class UpgradeButton : MonoBehaviour
    {
        [SerializeField] private GameObject m_priceRoot;
        [SerializeField] private GameObject m_freeRoot;
        [SerializeField] private GameObject m_lockRoot;
        [SerializeField] private GameObject m_arrow;
        [SerializeField] private TextMeshProUGUI m_price;
        [SerializeField] private Button m_button;
        [SerializeField] private CoinsRoomView m_coinsRoomView;
        [Inject] private Model.User.User m_user;
        [Inject] private AudioManager m_audioManager;

        private const string UI_BUTTON_SOUND = "ui_button";
        
        private RoomsView m_roomView;

        public void Initialize(RoomsView roomView)
        {
            m_roomView = roomView;
        }

        public void Deinitialize()
        {
            m_roomView = null;
        }

        public void Setup()
        {
            var price = m_roomView.ActiveRoom.Price;
            var isFree = false;
            var isCoin = AppData.User.DebugMenuConfig.FreeUpgradeCoins > UserConfigData.CurrentRoomIndex.Value;
            
            // isFree is still false here, so this first pass always shows the price root; the lock
            // stays hidden and the arrow shown.
            m_freeRoot.SetActive(isFree);
            m_priceRoot.SetActive(!isFree);
            m_lockRoot.SetActive(false);
            m_arrow.SetActive(true);
            m_price.text = price.ToString();
            
            if(isCoin)
            {
                // This repeats the isCoin test, so inside the branch it is always true. With
                // FreeUpgradeCoins 3 and room index 1, the free root shows; at room index 3, the
                // price stays.
                isFree = AppData.User.DebugMenuConfig.FreeUpgradeCoins > UserConfigData.CurrentRoomIndex.Value;
                
                m_freeRoot.SetActive(isFree);
                m_priceRoot.SetActive(!isFree);
            }
        }

        public void UpgradeRoom()
        {
            // True for counter values 0 and 1 only; the sound below plays on every press.
            var isFirstUpgrade = UserConfigData.CurrentUpgradesCounter.Value < 2;
            if (isFirstUpgrade)
            {
                UpgradeButtonAction.Upgrade();
            }
            
            m_audioManager.TryPlaySound(UI_BUTTON_SOUND);
        }
    }
}
