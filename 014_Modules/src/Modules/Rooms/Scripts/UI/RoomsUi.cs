using Modules.Rooms.Scripts.View;
using UnityEngine;

namespace Modules.Rooms.Scripts.UI
{
    /// <summary>
    /// The rooms' interface: sets the upgrade button up for the room shown, again after each upgrade.
    /// </summary>
    public class RoomsUi : MonoBehaviour
    {
        [SerializeField] private RoomsView m_roomsView;
        [SerializeField] private UpgradeButton m_upgradeButton;

        private void Awake()
        {
            m_upgradeButton.Initialize(m_roomsView);
            m_roomsView.EventRoomChanged += OnRoomChanged;
            m_roomsView.EventRoomUpgrade += m_upgradeButton.Setup;
        }

        private void OnDestroy()
        {
            m_roomsView.EventRoomChanged -= OnRoomChanged;
            m_roomsView.EventRoomUpgrade -= m_upgradeButton.Setup;
            m_upgradeButton.Deinitialize();
        }

        private void OnRoomChanged(Room room)
        {
            m_upgradeButton.Setup();
        }

        /// <summary>
        /// Marks what goes on to a room once it is achieved (its sharing).
        /// </summary>
        public interface IRoomAchievedProcessor
        {
        }
    }
}
