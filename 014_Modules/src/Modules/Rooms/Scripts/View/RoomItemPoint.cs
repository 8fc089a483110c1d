/*
 * Shows one decor item on a room spot by loading it from Addressables and making the loaded prefab
 * a child of the spot. RefreshCustomItem acts only once other code has set HasItem. It then starts
 * a coroutine that raises IsLoading while the asset loads. When the load ends, the coroutine
 * replaces any earlier instance and sets the state to Placed. It may then play a sound through the
 * injected AudioManager, and it raises both events. Deinitialize stops a load in flight so that
 * its item never appears, and ClearItem returns the spot to Empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Modules.Rooms.Scripts.Accessories;
using Modules.Rooms.Scripts.Configs;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Zenject;

namespace Modules.Rooms.Scripts.View
{
    public class RoomItemPoint : MonoBehaviour
    {
        /// <summary>
        /// Only PlaceItemAsync sets Placed, and only ClearItem sets Empty.
        /// </summary>
        public enum State
        {
            Empty,
            Selected,
            Placed
        }

        /// <summary>
        /// What the spot asks for when the room is completed or upgraded.
        /// </summary>
        public enum ActionType
        {
            None,
            Clear,
            BuyMoney
        }

        [SerializeField] private RoomItemConfig m_configItem;
        [SerializeField] private bool m_isSkin;
        [SerializeField] private ActionType m_action;
        [SerializeField] private int m_price;
        [SerializeField] private GameObject m_hatItem;

        private GameObject m_environmentObject;
        private Model.User.User m_user;
        [Inject] private AudioManager m_audioManager;
        
        [SerializeField] private string appearSound;
        
        public event Action<RoomItemPoint> EventRoomItemChanged;
        
        public bool IsLoading { get; private set; } = false;
        public bool IsWaitPlaceItem { get; private set; } = false;

        public event Action<RoomItemPoint> EventRoomItemPlaced;
        public RoomItemConfig RoomItemConfig => m_configItem;
        public bool HasItem { get; internal set; } = false;

        public bool IsSkin => m_isSkin;
        public ActionType Action => m_action;
        /// <summary>
        /// Coins a BuyMoney spot adds to the room's upgrade price.
        /// </summary>
        public int Price => m_price;
        public GameObject HatItem => m_hatItem;
        public State currentState { get; private set; } = State.Empty;
        /// <summary>
        /// The true argument includes inactive children, and the hierarchy is searched again on
        /// every access.
        /// </summary>
        public IEnumerable<IRoomItemContent> ContentItems => GetComponentsInChildren<IRoomItemContent>(true);

        [Inject]
        private void Initialize(Model.User.User data)
        {
            m_user = data;
        }

        public void RefreshCustomItem(bool forcePlaceItems)
        {
            // Without HasItem nothing loads, and any instance already shown is left as it is.
            if (!HasItem)
                return;
            PlaceItem(forcePlaceItems);
        }

        private void PlaceItem(bool playEffect = false)
        {
            StartCoroutine(PlaceItemAsync() );
        }

        /// <summary>
        /// Loads the item's Addressable, puts it on the spot in place of the one there, and tells the room.
        /// </summary>
        private IEnumerator PlaceItemAsync()
        {
            IsLoading = true;
            var handle = Addressables.LoadAssetAsync<GameObject>(m_configItem.Asset);
            // The coroutine resumes only after the handle completes, so IsLoading stays true for
            // the whole load.
            yield return handle;
            IsLoading = false;

            // Clearing first keeps at most one instance on the spot; the state is briefly Empty
            // before it is set to Placed.
            ClearItem();
            m_environmentObject = Instantiate(handle.Result, transform);
            currentState = State.Placed;
            if (!string.IsNullOrEmpty(appearSound))
                m_audioManager.TryPlaySound(appearSound);

            // Changed fires before Placed, and both handlers already see State.Placed.
            EventRoomItemChanged?.Invoke(this);
            EventRoomItemPlaced?.Invoke(this);
        }

        public void ClearItem()
        {
            // Unity destroys the object at the end of the frame, so dropping the reference right
            // away stops a later call from destroying it twice.
            if (m_environmentObject != null)
                Destroy(m_environmentObject);
            m_environmentObject = null;
            currentState = State.Empty;
        }

        /// <summary>
        /// Shows the owned item when the room starts.
        /// </summary>
        public void Initialize()
        {
            RefreshCustomItem(false);
        }

        public void Deinitialize()
        {
            // A coroutine stopped during its yield never reaches its own reset, so IsLoading is
            // cleared here.
            StopAllCoroutines();
            IsLoading = false;
        }
    }
}
