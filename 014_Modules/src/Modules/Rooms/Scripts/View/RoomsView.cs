/*
 * Loads room prefabs through Addressables on demand, instantiates each one once under a shared
 * root, caches it by index and switches which one is active. Start registers the view with the
 * core mediator, hooks module show and hide to toggle the root, creates the reactive properties
 * and then shows the user's saved room. ShowRoom fills the cache, then RoomChange rewires the
 * active room's item and upgrade events so they are raised again as this view's events. On a real
 * change it also publishes the index, reputation and static active room, saves the user's current
 * room and changes the music.
 */
namespace Modules.Rooms.Scripts.View
{
    using System;
    using System.Collections;
    using Commands.custom;
    using Configs;
    using UI;
    using Cameras;
    using UniRx;
    using UnityEngine;
    using Zenject;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine.AddressableAssets;
    using UnityEngine.ResourceManagement.AsyncOperations;

    public class RoomsView : MonoBehaviour
    {
        public event Action<Room> EventRoomChanged;
        public event Action<RoomItemPoint> EventRoomItemChanged;
        public event Action<RoomItemPoint> EventRoomItemPlaced;
        public event Action EventRoomUpgrade;

        #region Properties

        public RoomsConfig RoomsConfig => m_roomsConfig;
        public Cameras.CameraRoom RoomCamera => m_roomCamera;
        /// <summary>
        /// Never below 1, so an empty room list still gives 1; four configured rooms give 4.
        /// </summary>
        public int MaxUnlockRooms => Mathf.Max(1, m_roomsConfig.Rooms.Count);
        public int MaxShowRooms => MaxUnlockRooms;
        public Room ActiveRoom { get; private set; }
        public IntReactiveProperty ActiveRoomIndex { get; private set; }
        public IntReactiveProperty ActiveRoomReputation { get; private set; }

        /// <summary>
        /// Static copy of ActiveRoom, set only when RoomChange detects a change.
        /// </summary>
        public static Room s_ActiveRoom { get; private set; }

        /// <summary>
        /// Decor placed in the room shown.
        /// </summary>
        public int PlacedItemsOnScene => ActiveRoom == null ? 0 : ActiveRoom.GetComponentsInChildren<RoomItemPoint>(true).Count(point => point.currentState == RoomItemPoint.State.Placed);
        /// <summary>
        /// How far the camera's look-at has gone (0 to 1), and the slice shown once it ends.
        /// </summary>
        public float TranslationCycleValue { get; private set; }
        public float SliceCycleValue { get; private set; }

        #endregion

        [SerializeField] private CameraRoom m_roomCamera;
        [SerializeField] private RoomsUi m_roomsUi;
        [SerializeField] private ModuleRegistrar m_moduleRegistrar;
        [SerializeField] private RoomsConfig m_roomsConfig;
        [SerializeField] private GameObject m_root;

        /// <summary>
        /// Created lazily in LoadRoomWithCache; rooms switched away from stay here deactivated, so
        /// returning to one reuses it without loading again.
        /// </summary>
        private Dictionary<int, Room> m_roomsInstances;

        [Inject] private Model.User.User m_user;
        [Inject] DiContainer m_container = null;
        [Inject] private SaveUserCommand.Factory m_saveUserCommandFactory;
        [Inject] private AudioManager m_audioManager;

        /// <summary>
        /// Runs as a coroutine; the reactive properties stay null until this point and must exist
        /// before ShowRoom, because RoomChange writes to them.
        /// </summary>
        private System.Collections.IEnumerator Start()
        {
            Model.CoreScope.CoreMediator.RoomsView = this;
            ModuleRegistrar.s_Instance.EventModuleShow += OnModuleShow;
            ModuleRegistrar.s_Instance.EventModuleHide += OnModuleHide;

            ActiveRoomIndex = new IntReactiveProperty();
            ActiveRoomReputation = new IntReactiveProperty();

            // ReSharper disable once AssignNullToNotNullAttribute
            yield return ShowRoom(m_user.CurrentRoom, OnRoomUpgrade);
        }

        private void OnDestroy()
        {
            ModuleRegistrar.s_Instance.EventModuleHide -= OnModuleHide;
            ModuleRegistrar.s_Instance.EventModuleShow -= OnModuleShow;
        }

        /// <summary>
        /// Show and hide events for other modules are ignored; hiding the root deactivates every
        /// cached room under it.
        /// </summary>
        private void OnModuleHide(ModuleInstance obj)
        {
            if (obj == m_moduleRegistrar.Module)
                m_root.SetActive(false);
        }

        private void OnModuleShow(ModuleInstance obj)
        {
            if (obj == m_moduleRegistrar.Module)
                m_root.SetActive(true);
        }

        /// <summary>
        /// Both setters only store the value and raise no event.
        /// </summary>
        public void SetTranslationCycleValue(float value)
        {
            TranslationCycleValue = value;
        }

        public void SetSliceCycleValue(float value)
        {
            SliceCycleValue = value;
        }

        /// <summary>
        /// Callers must yield this to wait for loading; the callback runs synchronously at the end
        /// of RoomChange, after events and saving.
        /// </summary>
        public System.Collections.IEnumerator ShowRoom(int roomIndex, Action callback = null)
        {
            yield return LoadRoomWithCache(roomIndex);
            RoomChange(roomIndex, callback);
        }

        private void RoomChange(int roomIndex, Action callback = null)
        {
            var postDataThread = false;
            var prevRoomIndex = m_user.CurrentRoom;
            // Throws if the index was never loaded, which is why ShowRoom loads through the cache
            // first.
            var nextRoom = m_roomsInstances[roomIndex];

            // The first room shown, and any other than the saved user room, counts as a change.
            if (ActiveRoom == null || roomIndex != prevRoomIndex)
            {
                postDataThread = true;
                if (ActiveRoom != null)
                {
                    ActiveRoom.EventRoomItemChanged -= OnRoomItemChanged;
                    ActiveRoom.EventRoomItemPlaced -= OnRoomItemPlaced;
                    ActiveRoom.EventRoomUpgrade -= OnRoomUpgrade;
                    ActiveRoom.gameObject.SetActive(false);
                }
            }

            ActiveRoom = nextRoom;
            ActiveRoom.gameObject.SetActive(true);

            // Removing before adding keeps exactly one handler per event when the same room is
            // shown again.
            ActiveRoom.EventRoomItemChanged -= OnRoomItemChanged;
            ActiveRoom.EventRoomItemChanged += OnRoomItemChanged;

            ActiveRoom.EventRoomItemPlaced -= OnRoomItemPlaced;
            ActiveRoom.EventRoomItemPlaced += OnRoomItemPlaced;

            ActiveRoom.EventRoomUpgrade -= OnRoomUpgrade;
            ActiveRoom.EventRoomUpgrade += OnRoomUpgrade;
            // Runs on every call, including a repeat of the current room.
            RefreshUserConfig();

            if (postDataThread
            ) // Because RoomChange() could be called many times having same roomNumber/postDataThread value.
            {
                // Published one-based: room index 0 shows as 1. Example: with saved room 2,
                // Start's ShowRoom(2) takes this branch because ActiveRoom is null, but a later
                // ShowRoom(2) skips it, so no event, save or music change happens.
                ActiveRoomIndex.Value = roomIndex + 1;
                ActiveRoomReputation.Value = ActiveRoom.CurrentReputation;

                s_ActiveRoom = ActiveRoom;
                EventRoomChanged?.Invoke(ActiveRoom);

                if (postDataThread)
                {
                    // The room is saved only when it actually changed.
                    m_user.CurrentRoom = roomIndex;
                    m_saveUserCommandFactory.Create(SaveFields.CurrentRoom).Execute(); // Save data.
                    m_audioManager.TryChangeMusic(ActiveRoom.RoomMusic);
                }
            }

            if (callback != null) callback();
        }

        private System.Collections.IEnumerator LoadRoomWithCache(int roomIndex)
        {
            if (m_roomsInstances == null) m_roomsInstances = new Dictionary<int, Room>();

            // Loads only when no instance is cached for this index.
            if (m_roomsInstances == null || !m_roomsInstances.ContainsKey(roomIndex))
                yield return LoadRoom(roomIndex);
        }

        private IEnumerator LoadRoom(int roomIndex)
        {
            // The config maps the room index to the addressable key that is loaded.
            var prefabPath = m_roomsConfig.GetRoomFromIndex(roomIndex);
            var ao = Addressables.LoadAssetAsync<GameObject>(prefabPath);

            yield return ao;

            // The loaded prefab's root object is expected to carry the Room component.
            var room = ao.Result.GetComponent<Room>();

            // Parenting to the root ties the room's visibility to module show and hide.
            var r = Instantiate(room, m_root.transform);

            // Instances made by Instantiate bypass Zenject, so fields marked Inject in the room
            // are filled here, before UpdateLinks and Initialize use them.
            m_container.Inject(r);

            r.UpdateLinks(m_user.GetRoomLinks(roomIndex));
            r.Initialize(this, roomIndex);

            // Replaces any existing entry so the dictionary holds one instance per index.
            if (m_roomsInstances.ContainsKey(roomIndex)) m_roomsInstances[roomIndex] = r;
            else m_roomsInstances.Add(roomIndex, r);
        }

        private void OnRoomItemChanged(RoomItemPoint item)
        {
            EventRoomItemChanged?.Invoke(item);
        }

        private void OnRoomItemPlaced(RoomItemPoint item)
        {
            EventRoomItemPlaced?.Invoke(item);
        }

        /// <summary>
        /// An upgrade changes the room's level, so the user config is refreshed before listeners
        /// are notified.
        /// </summary>
        private void OnRoomUpgrade()
        {
            RefreshUserConfig();
            EventRoomUpgrade?.Invoke();
        }

        private void RefreshUserConfig()
        {
            // Takes the index the room was given in Initialize and its current level.
            UserConfigData.CurrentRoomIndex.Value = ActiveRoom.RoomIndex;
            UserConfigData.CurrentUpgradesCounter.Value = ActiveRoom.Level;
        }
    }
}
