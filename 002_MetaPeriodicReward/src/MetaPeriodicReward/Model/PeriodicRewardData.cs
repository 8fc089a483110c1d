/*
 * Holds the shared runtime state of the reward now scheduled. The view's timer writes to it, and
 * both the view and the UI manager react to its change event.
 */
using System;
using UnityEngine;

namespace MetaPeriodicReward.Model
{
    public class PeriodicRewardData
    {
        /// <summary>
        /// Raised each time CurrentRewardId is set.
        /// </summary>
        public event Action OnCurrentRewardChanged;
        
        public int CurrentRewardId
        {
            get => m_currentRewardId;
            set
            {
                m_currentRewardId = value;
                OnCurrentRewardChanged?.Invoke();
            }
        }
        
        public int RewardCount { get; set; }
        /// <summary>
        /// Zero is read by the view as nothing scheduled yet.
        /// </summary>
        public int LifeTime { get; set; }
        public float ShowTime { get; set; }
        public int NextRewardId { get; set; }
        /// <summary>
        /// Seconds of delay still to run, counted down one per timer tick.
        /// </summary>
        public int TimeLeft { get; set; }

        private int m_currentRewardId;
    }
}
