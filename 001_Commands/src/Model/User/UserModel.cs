/*
 * Holds a user's saved state for Json.NET: inventory and equipped items, settings, progress by
 * room and level, and nested modules. Most members are plain fields and properties. The exception
 * is a timed bonus, stored privately as a percentage and an end time. A reactive flag mirrors
 * whether that bonus is active, but only SetBonusTime, GetIsBonusTimeActive and GetBonusTime
 * recompute it; it does not update by itself as time passes.
 */
using System;
using System.Collections.Generic;
using Model.Item;
using UnityEngine;
using UniRx;

using Newtonsoft.Json;

namespace Model.User
{
    [Serializable]
	public class UserModel
	{
		private readonly BoolReactiveProperty isBonusTimeActive = new BoolReactiveProperty ();
		public List <IItem> Items = new List<IItem>();
        public List <IItem> EquippedItems = new List<IItem>();

		private readonly IntReactiveProperty xp = new IntReactiveProperty ();
		private string id;
		private bool firstBonusTimeReceived;
		private bool soundEnabled = true;
		private bool isMaxMultiple = true;
		private bool vibrationEnabled = true;
		private int currentLootboxId = 0;
		private int lootboxKeyIndexGlobal = 0;
		private List<int> confirmedBonusLevels = new List<int>();

		public int FailsCount;

		/// <summary>
		/// JsonProperty makes Json.NET save this private field, so a running bonus survives a save
		/// and load.
		/// </summary>
		[JsonProperty]
		private BonusTime CurrentTimeBonus;

        public BoolReactiveProperty IsBonusTimeActive => isBonusTimeActive;

		public IntReactiveProperty XP => xp;

		public string Id { get => id; set => id = value; }
		public bool FirstBonusTimeReceived { get => firstBonusTimeReceived; set => firstBonusTimeReceived = value; }
		public bool SoundEnabled{ get => soundEnabled; set => soundEnabled = value; }
		public bool IsMaxMultiple{ get => isMaxMultiple; set => isMaxMultiple = value; }
		public bool VibrationEnabled { get => vibrationEnabled; set => vibrationEnabled = value; }
		public int CurrentLootboxId { get => currentLootboxId; set => currentLootboxId = value; }
		public int LootboxKeyIndexGlobal { get => lootboxKeyIndexGlobal; set => lootboxKeyIndexGlobal = value; }
		public List<int> ConfirmedBonusLevels { get => confirmedBonusLevels; set => confirmedBonusLevels = value; }
		public List<int> SolderinIronLevel;
		public Dictionary<int, int> RoomsLevels;
		public int UnlockRoomNumber;
		public int CurrentRoom;
		public DriftingData DriftingData = new DriftingData();
		/// <summary>The levels whose post-level gift was taken.</summary>
		public List<int> PostLevelRewardsCompletedLevels = new List<int>();
		public UserTutorial Tutorial = new UserTutorial();
		public UserStatsModule Stats = new UserStatsModule();
		/// <summary>The chance's lower bound in the lose screen's bonus roll, and the progress kept for the next level.</summary>
		public int GameProbability = 1;
		public int NextLevelProgress;
		public UserProfileModule Profile = new UserProfileModule();
		public UserTime Time = new UserTime();
		public BonusLevelsOffer BonusLevelsOffer;
		public ExperienceComponent Experience;
        /// <summary>
        /// Call after deserialization: a save without a bonus leaves the field null. This fills in
        /// an empty one whose zero end time reads as inactive.
        /// </summary>
        public void AfterLoad()
		{
			if (CurrentTimeBonus == null)
				CurrentTimeBonus = new BonusTime();
		}
		public void SetBonusTime(float addPercents, float durationMinutes)
		{
			if (CurrentTimeBonus == null)
				CurrentTimeBonus = new BonusTime();

			CurrentTimeBonus.AddPercentes = addPercents;
			// The end is stored as a UTC file time (100-nanosecond ticks since 1601). A new call
			// replaces the remaining time rather than adding to it.
			CurrentTimeBonus.EndTime = DateTime.UtcNow.AddMinutes(durationMinutes).ToFileTimeUtc();
			RefreshBonusTimeActiveState();
		}

		private void RefreshBonusTimeActiveState()
		{
			// The flag is written only when it changes, so subscribers are told just of switches
			// between active and expired.
			var state = (CurrentTimeBonus != null && CurrentTimeBonus.EndTime > DateTime.UtcNow.ToFileTimeUtc());
			if(state != IsBonusTimeActive.Value)
				IsBonusTimeActive.Value = state;
		}

		public bool GetIsBonusTimeActive()
		{
			RefreshBonusTimeActiveState();
			return IsBonusTimeActive.Value;
		}

		public TimeSpan GetBonusTimeLeft()
		{
			// An absent or expired bonus yields zero instead of a negative span.
			if (CurrentTimeBonus == null || CurrentTimeBonus.EndTime < DateTime.UtcNow.ToFileTimeUtc())
				return TimeSpan.Zero;

			var endTime = DateTime.FromFileTimeUtc(CurrentTimeBonus.EndTime);
			return endTime - DateTime.UtcNow;
		}

		public float GetBonusTime(float gameTime)
        {
			RefreshBonusTimeActiveState();
			// Example: gameTime 60 with AddPercentes 25 gives 60 + 60 * 25 / 100 = 75. Without an
			// active bonus the input comes back unchanged.
			if (GetIsBonusTimeActive() == true && CurrentTimeBonus != null)
				return gameTime + gameTime * CurrentTimeBonus.AddPercentes / 100f;
			return gameTime;
		}

		[Serializable]
		public class BonusTime
		{
			[SerializeField]
			public float AddPercentes;
			[SerializeField]
			public long EndTime;
		}
	}
}
