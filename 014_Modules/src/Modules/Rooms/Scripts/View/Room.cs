/*
 * Drives one room of the rooms screen: its lock state, its decor item points and its upgrades.
 * UpdateLinks gathers the child item points and marks which already hold items. Initialize then
 * wires those same points, so it has to run after UpdateLinks; points found later are not
 * subscribed. When a placement leaves every point placed in a still-locked current room, the room
 * pays its reputation reward, clears its Clear and None points and saves the user. Upgrade runs
 * either a rewarded-video coroutine or a paid one, and both end in RaiseLevel, which bumps the
 * stored level, calls Upgrade on the room's upgrade data and saves the rooms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALRIRO.Commands;
using Commands.custom;
using Model.Item.Currency;
using Modules.Drifting.Meta.Controller;
using Modules.DriftingRooms.Rooms.Scripts.Controller;
using Modules.Rooms.Scripts.Accessories;
using Modules.Rooms.Scripts.Configs;
using Modules.Rooms.Scripts.Controller;
using UI.Scripts.SceneAccessories.Vibro;
using UniRx;
using UnityEngine;
using Zenject;

namespace Modules.Rooms.Scripts.View
{
    public class Room : MonoBehaviour
    {
        [SerializeField] private GameObject m_lockRoom;
        [SerializeField] private GameObject m_unlockRoom;
        /// <summary>
        /// Indexed by m_roomIndex, so it needs an entry at this room's index; IsLock, Initialize,
        /// Upgrade, OnRoomItemPlaced and RaiseLevel all read that entry.
        /// </summary>
        [SerializeField] private List<RoomUpgradeData> m_upgradeData;
        [Space, SerializeField] private string m_roomMusic;

        /// <summary>
        /// When set, the lock object stays active even after the room unlocks, so both the lock and
        /// unlock objects show.
        /// </summary>
        [SerializeField] private bool m_alwaysLock;

        /// <summary>
        /// Seconds between starting the unlock animation and raising the level, in the rewarded
        /// path only; the paid path waits a fixed 1.2 seconds before its animation instead.
        /// </summary>
        [SerializeField] private float m_upgradeDelay;

        private List<RoomItemPoint> m_itemPoints = new List<RoomItemPoint>();
        private RoomsView m_roomsView;

        private int m_roomIndex;
        /// <summary>
        /// The running paid-upgrade coroutine, kept so that a repeated Upgrade call can stop it
        /// before starting a new one.
        /// </summary>
        private IEnumerator m_paidUpgrade;

        [Inject] private DiContainer m_container;
        [Inject] Model.User.User m_user;
        [Inject] SaveUserCommand.Factory m_saveUserFactory;
        [Inject] private global::Rooms m_rooms;
        [Inject] private SaveRoomsCommand.Factory m_saveRoomsFactory;

        public event Action<RoomItemPoint> EventRoomItemChanged;
        public event Action<RoomItemPoint> EventRoomItemPlaced;
        public event Action EventRoomUpgrade;
        public int MaxReputation { get; private set; }
        public int RoomIndex => m_roomIndex;
        public string RoomMusic => m_roomMusic;
        /// <summary>
        /// Locked while reputation is at or below the threshold: with ReputationToUnlock 100, a
        /// reputation of 100 is locked and 101 is unlocked.
        /// </summary>
        public bool IsLock => m_user.DriftingData.Reputation <= m_upgradeData[m_roomIndex].ReputationToUnlock;

        public int CurrentReputation => m_user.DriftingData.Reputation;
        /// <summary>
        /// How many times the room has been upgraded.
        /// </summary>
        public int Level => m_rooms.RoomsData.GetLevel(m_roomIndex);
        /// <summary>
        /// The paid upgrade's price: the sum of the BuyMoney spots' prices.
        /// </summary>
        public int Price => m_itemPoints.Where(ip => ip.Action == RoomItemPoint.ActionType.BuyMoney).Sum(ip => ip.Price);

        public bool IsAnyItemWaitPresent =>
            m_itemPoints.Exists(itemPoint => itemPoint.currentState == RoomItemPoint.State.Selected);

        /// <summary>
        /// Takes the room's item points; a point holds an item when its id is among the links.
        /// </summary>
        public void UpdateLinks(List<string> links)
        {
            // Includes inactive children and replaces the previous list; Initialize and
            // Deinitialize walk only this list.
            m_itemPoints = GetComponentsInChildren<RoomItemPoint>(true).ToList();
            foreach (RoomItemPoint itemPoint in m_itemPoints)
            {
                m_container.Inject(itemPoint);
                itemPoint.HasItem = links.Contains(itemPoint.RoomItemConfig.ID);
            }
        }

        public void Initialize(RoomsView roomsView, int roomIndex)
        {
            m_roomsView = roomsView;
            m_roomIndex = roomIndex;

            // Injection comes before IsLock and Level are read below, since they go through m_user
            // and m_rooms.
            m_container.Inject(this);

            Vibro.TurnOnStandart();

            foreach (RoomItemPoint itemPoint in m_itemPoints)
            {
                itemPoint.EventRoomItemChanged += OnRoomItemChanged;
                itemPoint.EventRoomItemPlaced += OnRoomItemPlaced;

                // Per point, the hat item's content is initialized before the point, and the
                // point's content items after it.
                if (itemPoint.HatItem != null)
                    itemPoint.HatItem.GetComponentInChildren<IRoomItemContent>().Initialize();

                itemPoint.Initialize();

                foreach (IRoomItemContent roomItemContent in itemPoint.ContentItems)
                    roomItemContent.Initialize();
            }

            m_unlockRoom.SetActive(!IsLock);
            m_lockRoom.SetActive(IsLock || m_alwaysLock);
            // A snapshot of reputation taken at initialize time; nothing in this class updates it
            // when reputation changes later.
            MaxReputation = m_user.DriftingData.Reputation;

            // Reapplies the upgrade for a room that was already upgraded; it is called once
            // whatever the level, so level 3 still calls it a single time.
            if (Level > 0)
                m_upgradeData[m_roomIndex].Upgrade();
        }

        public void Deinitialize()
        {
            // Teardown order per point: hat content first, then the content items, then the point
            // itself.
            foreach (RoomItemPoint itemPoint in m_itemPoints)
            {
                if (itemPoint.HatItem != null)
                    itemPoint.HatItem.GetComponentInChildren<IRoomItemContent>().Deinitialize();

                foreach (IRoomItemContent roomItemContent in itemPoint.ContentItems)
                    roomItemContent.Deinitialize();

                itemPoint.Deinitialize();
            }
        }

        private void OnRoomItemChanged(RoomItemPoint item)
        {
            MetaUi.TryHideFlyMoneyHintText();
            EventRoomItemChanged?.Invoke(item);
        }

        private void OnRoomItemPlaced(RoomItemPoint item)
        {
            EventRoomItemPlaced?.Invoke(item);

            // Stores the view's placed-item count plus one: with 4 items on the scene, this stores
            // 5.
            m_user.DriftingData.PinsInstalled = m_roomsView.PlacedItemsOnScene + 1;

            // Rooms earlier than the user's current room stop here: with RoomInx 3, rooms 0 and 1
            // return, and room 2 or later goes on to the completion check.
            if (m_roomIndex < m_user.DriftingData.RoomInx -1)
                return;

            bool isAllCurrentRoomDecorPlaced =
                m_itemPoints.TrueForAll(point => point.currentState == RoomItemPoint.State.Placed);
            // Completion needs every point Placed and the room still locked; IsLock is read before
            // the reward below is added.
            if (!isAllCurrentRoomDecorPlaced || !IsLock)
                return;

            if (m_upgradeData[m_roomIndex].IsReward)
                m_user.DriftingData.Reputation += m_upgradeData[m_roomIndex].ReputationReward;

            // Clear and None points are cleared and removed from the saved decor list, and the
            // stage loader is told once with Clear, not once per point.
            List<RoomItemPoint> pointsToProcess = m_itemPoints.FindAll(ip =>
                ip.Action == RoomItemPoint.ActionType.Clear || ip.Action == RoomItemPoint.ActionType.None);

            if (pointsToProcess.Count > 0)
            {
                if (Data.instance.SceneController.StartStageLoader != null)
                    Data.instance.SceneController.StartStageLoader.OnStageCompletedItem(RoomItemPoint.ActionType.Clear);
            }

            foreach (RoomItemPoint ip in pointsToProcess)
            {
                ip.ClearItem();
                m_user.DriftingData.PlacedDecorItems.Remove(ip.RoomItemConfig.ID);
            }

            // The user is saved here only when the completion branch ran; the earlier returns
            // leave PinsInstalled unsaved by this method.
            m_saveUserFactory?.Create()?.ExecuteAsync();
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Upgrade(Action upgradeCallback)
        {
            if (m_upgradeData[m_roomIndex].IsReward)
                StartCoroutine(RewardUpgrade(upgradeCallback));
            else
            {
                // A second tap while a paid upgrade waits restarts it, so it is paid and counted once.
                if (m_paidUpgrade != null)
                    StopCoroutine(m_paidUpgrade);
                StartCoroutine(m_paidUpgrade = PaidUpgrade(upgradeCallback));
            }
        }

        private IEnumerator RewardUpgrade(Action upgradeCallback)
        {
            // The upgrade is the video's reward: a video closed before its end, or none to show, upgrades nothing.
            bool? rewarded = null;
            // The first callback's ??= sets false only if no other callback has answered yet, so a
            // true from the reward callback is kept.
            RaldetraAdsManagerProxy.TryShowRewardedVideo(() => rewarded ??= false, null, () => rewarded = true,
                error => rewarded = false, "room_upgrade");
            yield return new WaitUntil(() => rewarded.HasValue);
            if (rewarded == false)
                yield break;

            MetaUi.RoomUpgradeObject.gameObject.SetActive(true);
            // Room index 0 plays UnlockRoom1, and index 1 plays UnlockRoom2.
            string spineKey = "UnlockRoom" + (RoomIndex + 1);
            MetaUi.RoomUpgradeObject.PlaySpineAnimation(spineKey);

            yield return new WaitForSeconds(m_upgradeDelay);

            RaiseLevel();

            EventRoomUpgrade?.Invoke();

            upgradeCallback?.Invoke();
        }

        private IEnumerator PaidUpgrade(Action upgradeCallback)
        {
            List<RoomItemPoint> pointsToBuy =
                m_itemPoints.FindAll(ip => ip.Action == RoomItemPoint.ActionType.BuyMoney);

            int targetPrice = 0;

            foreach (RoomItemPoint itemPoint in pointsToBuy) targetPrice += itemPoint.Price;

            // Waits for the popup to close; each early exit below leaves both the level and the
            // coins unchanged.
            yield return MetaUi.ShowBuyWithMoneyPopup(targetPrice);

            if (MetaUi.IsTemporaryHideWidgets)
            {
                // While widgets are temporarily hidden, the currency-mode setup is stored on
                // LinkDoSetupCurrencyMode to run later, and this upgrade stops.
                MetaUi.LinkDoSetupCurrencyMode = () => MetaUi.SetupCurrencyMode(Data.instance);
                yield break;
            }

            if (MetaUi.PopupResult == PopupResultType.BuyCanceled) yield break;

            if (MetaUi.PopupResult == PopupResultType.OpenStore)
            {
                // Opening the store ends this run without upgrading, so another Upgrade call is
                // needed afterwards.
                yield return MetaUi.ShowStore(m_roomIndex, StoreType.RoomUpgrade);
                yield break;
            }

            // Only room numbers 1 and 2 have purchase flags; later rooms upgrade without setting
            // one.
            switch (m_roomIndex + 1)
            {
                case 1:
                    m_user.DriftingData.IsPurchaseRoom1 = true;
                    break;
                case 2:
                    m_user.DriftingData.IsPurchaseRoom2 = true;
                    break;
            }

            MetaUi.HideFlyingMoney();

            yield return StaticCoroutine.MyWaitForSeconds(1.2f);

            MetaUi.RoomUpgradeObject.gameObject.SetActive(true);
            string spineKey = "UnlockRoom" + (RoomIndex + 1);
            MetaUi.RoomUpgradeObject.PlaySpineAnimation(spineKey);

            // TimeScaleChange here and Reset below bracket the payment step.
            Vibro.TimeScaleChange(0.2f);

            // With a stage loader, each bought point is reported to it and no coins are taken
            // here; otherwise the summed price is deducted and the user is saved.
            if (Data.instance.SceneController.StartStageLoader != null)
            {
                foreach (RoomItemPoint ip in pointsToBuy)
                    Data.instance.SceneController.StartStageLoader.OnStageCompletedItem(ip.Action, ip);
            }
            else
            {
                m_user.DecreaseItem(new CoinsCurrency { Value = targetPrice });
                m_saveUserFactory?.Create()?.ExecuteAsync();
            }

            Vibro.Reset();

            RaiseLevel();
            EventRoomUpgrade?.Invoke();
            upgradeCallback?.Invoke();
        }

        /// <summary>
        /// Counts the upgrade, shows its changes and saves the rooms.
        /// </summary>
        private void RaiseLevel()
        {
            // Writes the level from GetLevel plus one into Levels, so level 1 becomes 2, before
            // the upgrade data is applied and the rooms are saved.
            m_rooms.RoomsData.Levels[m_roomIndex] = Level + 1;
            m_upgradeData[m_roomIndex].Upgrade();
            // Rooms are saved with Execute, while the user saves in this class call ExecuteAsync.
            m_saveRoomsFactory.Create().Execute();
        }
    }
}
