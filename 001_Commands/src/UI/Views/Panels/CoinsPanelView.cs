/*
 * Shows a coins count on several text counters and drives a coins bar's visibility through
 * OnShowCoinsBarEvent. ShowCoinsBar shows the bar and starts a timer that hides it after
 * updateDuration. ForceShowCoinsBar or Show sets a force flag that keeps the bar up until Hide.
 * Hide deactivates the object, so OnDisable raises OnSceneEnd and resets the flag and timer
 * handle. Zenject injects the presenter through Construct.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenject;
using UI.Framework.Core.Panels;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Views.Panels
{
  

    /// <summary>
    /// Coins panel which can show/self hide, play FX and show coins count.
    /// </summary>
    public class CoinsPanelView : PanelView
    {
        #region Coins

        public double CoinsCount
        {
            get => m_coinsCount;
            // Keeps the previous count, truncates the new value with an int cast (12.9 shows as
            // 12), then rewrites every counter using format.
            set
            {
                m_oldCoinsCount = m_coinsCount;
                m_coinsCount = (int)value;
                foreach (var counter in m_coinsCounters)
                    counter.text = m_coinsCount.ToString(format);
            }
        }

        #endregion

        #region Public

        public Image IconImage => m_IconImage;

        public Transform RewardTag => m_RewardTag;
        
        #endregion

        #region Events

        public event Action<bool> OnShowCoinsBarEvent;

        /// <summary>The coins bar's scene starts (it shows) and ends (it is disabled).</summary>
        public event Action OnSceneStart;

        public event Action OnSceneEnd;

        /// <summary>Whether the bar shows for a bonus level.</summary>
        public bool IsBonusLevel { get; private set; }
        
        #endregion

        #region Inspector

        [SerializeField] 
        private Animator m_coinsBarAnim;

        [SerializeField] 
        private ContentSizeFitter m_contentSizeFitter;

        public ParticleSystem increaseFX;
        
        [SerializeField] 
        protected Image m_IconImage;

        [SerializeField] 
        protected List<Text> m_coinsCounters;

        [SerializeField] 
        protected RectTransform m_RewardTag;

        public string format;
        
        /// <summary>
        /// Seconds, in scaled time, that ShowCoinsBar keeps the bar shown before raising the hide
        /// event.
        /// </summary>
        public float updateDuration;
        
        private int m_coinsCount;
        private int m_oldCoinsCount;
        
        #endregion

        #region Fields

        private bool m_isForceShow;
        
        private Coroutine m_HideCoinsBarCoroutine;

        #endregion

        #region Properties

		public override string ViewId => PanelIds.CoinsPanel;
		
		#endregion

		#region Initialization

		[Inject]
        private void Construct(Presenters.Panels.CoinsPanelPresenter presenter)
        {
            Presenter = presenter;
        }
        
        #endregion
        
        #region Public Methods

        public void UpdateUIForBonusLevels(bool isBonusLevel)
        {
            IsBonusLevel = isBonusLevel;
        }

        public void ShowIncreaseFX()
        {
            increaseFX.Play();
        }

        /// <summary>
        /// Runs on deactivation, as in Hide; the next activation starts with auto-hide enabled and
        /// no stale timer handle.
        /// </summary>
        public void OnDisable()
        {
            OnSceneEnd?.Invoke();
            m_isForceShow = false;
            m_HideCoinsBarCoroutine = null;
        }

        public void ForceShowCoinsBar()
        {
            // Set before the timer stops, so any later ShowCoinsBar returns without scheduling a
            // hide.
            m_isForceShow = true;
            if (m_HideCoinsBarCoroutine != null)
                StopCoroutine(m_HideCoinsBarCoroutine);
            OnShowCoinsBarEvent?.Invoke(true);
        }

        /// <summary>
        /// The coins bar comes and stays until Hide.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            ForceShowCoinsBar();
        }

        public void Hide()
        {
            // SetActive(false) then triggers OnDisable, which raises OnSceneEnd.
            m_isForceShow = false;
            OnShowCoinsBarEvent?.Invoke(false);
            gameObject.SetActive(false);
        }

        public void ShowCoinsBar()
        {
            // Start and show events fire on every call, even while forced shown.
            OnSceneStart?.Invoke();
            OnShowCoinsBarEvent?.Invoke(true);
            if (m_isForceShow)
                return;
            // Restarting the timer keeps the bar up until updateDuration after the last call: with
            // updateDuration 2 and calls at 0 and 1.5 seconds, it hides at 3.5.
            if (m_HideCoinsBarCoroutine != null)
                StopCoroutine(m_HideCoinsBarCoroutine);
            m_HideCoinsBarCoroutine = StartCoroutine(HideCoinsBarCoroutine());
        }

        #endregion

        #region Private Methods
        
        private IEnumerator HideCoinsBarCoroutine()
        {
            // WaitForSeconds follows Time.timeScale, so at scale zero the bar stays shown.
            yield return new WaitForSeconds(updateDuration);
            m_HideCoinsBarCoroutine = null;
            OnShowCoinsBarEvent?.Invoke(false);
        }

        #endregion
    }
}
