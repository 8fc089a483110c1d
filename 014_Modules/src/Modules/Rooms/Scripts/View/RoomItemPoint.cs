using System;
using System.Collections;
using Modules.Rooms.Scripts.Configs;
using UnityEngine;
using Zenject;

namespace Modules.Rooms.Scripts.View
{
    /// <summary>
    /// Places or clears a configured item at a fixed spot in the room; the user model and audio
    /// manager arrive through Zenject injection.
    /// </summary>
    public class RoomItemPoint : MonoBehaviour
    {
        [SerializeField] private RoomItemConfig m_configItem;
        [SerializeField] private bool m_isSkin;

        private GameObject m_environmentObject;
        private Model.User.User m_user;
        [Inject] private AudioManager m_audioManager;
        
        [SerializeField] private string appearSound;
        
        public event Action<RoomItemPoint> EventRoomItemChanged;
        
        public bool IsLoading { get; private set; } = false;
        public bool IsWaitPlaceItem { get; private set; } = false;

        public event Action<RoomItemPoint> EventRoomItemPlaced;
        public RoomItemConfig RoomItemConfig => m_configItem;
        public bool HasItem { get; private set; } = false;

        public bool IsSkin => m_isSkin;

        [Inject]
        private void Initialize(Model.User.User data)
        {
            m_user = data;
        }

        /// <summary>
        /// Does nothing until an item is present, so refreshing an empty spot never starts a
        /// coroutine.
        /// </summary>
        public void RefreshCustomItem(bool forcePlaceItems)
        {
            if (!HasItem)
                return;
            PlaceItem(forcePlaceItems);
        }

        private void PlaceItem(bool playEffect = false)
        {
            // Runs as a coroutine on this component, so it only proceeds while the object is
            // active; playEffect is not passed on.
            StartCoroutine(PlaceItemAsync() );
        }

        private IEnumerator PlaceItemAsync()
        {
            yield break;

        }

        private void ClearItem()
        {
        }
    }
}
