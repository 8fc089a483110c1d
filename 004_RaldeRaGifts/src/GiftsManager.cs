/*
 * Runs a gift-opening window. Show checks its input, fills m_otherGifts and resets the counters,
 * then starts CheckNextGiftAvailabilityCoroutine. That coroutine shows the next unopened gift
 * through an item shower, or hides the window when that gift can't be granted. A tap on an open
 * button lowers m_otherGiftsCount and goes to OnOpenBtnClicked. The ad button gets there through
 * Gifts.Instance; the free button calls it directly. OnOpenBtnClicked plays the open animation and
 * adds one-shot animator listeners: OnShowReward grants and saves the gift, and OnOpenComplete
 * loops back to the next check. Hide stops every coroutine, deactivates the window at once or
 * after a realtime delay, and then invokes the close callback given to Show.
 */
namespace RaldeRa.Gifts
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Commands.custom;
    using Ext.Noop;
    using UI.Views.Panels;
    using Model.User;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;
    using static Loading;

    public class GiftsManager : MonoBehaviour
    {
        /// <summary>
        /// Raised from the failure callback passed to Gifts.Instance.StartOpenGift. The
        /// parameterless Show also raises it when its window closes through an animated Hide.
        /// </summary>
        public event Action OnCantClaimEvent;

        /// <summary>
        /// Raised when the player has claimed a gift of the result's gifts (Init's).
        /// </summary>
        public event Action OnClickClaimEveryday;

        /// <summary>
        /// Starts empty so that CheckCanShowAnyGift and the parameterless Show work before Init is
        /// ever called.
        /// </summary>
        private GiftConfig[] m_resultGifts = new GiftConfig[0];

        [Inject]
        private User m_user;

        [Inject]
        private SaveUserCommand.Factory m_SaveUserCommandFactory;

        [Inject]
        private List<IOverrideItemShower> _overrideGiftShowers;

        [Inject]
        private AudioManager m_audioManager;

        private const string PLAYERPREFS_GIFT_CONFIG_INDEX = "gift_config_index";

        /// <summary>
        /// Gifts opened in the current window, reset by Show and raised by OnOpenBtnClicked. A
        /// value of 1 marks the first gift for the FirstGift animator flag, and 2 makes
        /// OnGiftOpenFinished clear the shown reward.
        /// </summary>
        private int m_OpenedGiftsCount;

        /// <summary>
        /// Realtime seconds that HideCoroutine waits before deactivating the window when Hide(true)
        /// is called.
        /// </summary>
        [Header("Prefabs References")]
        [SerializeField]
        protected float m_HideWindowDelay;

        [Header("Main")]
        [SerializeField]
        protected Animator m_GiftAnimator;

        [SerializeField]
        protected GiftAnimatorEventListener m_GiftAnimatorEventListener;

        [SerializeField]
        protected Animator m_GiftRewardAnimator;

        [SerializeField]
        protected UI3DObject m_GiftReward3DObject;

        [SerializeField]
        protected ParticleSystem m_OpenGiftParticleSystem;

        [SerializeField]
        protected Transform m_PrizeTransform;

        [SerializeField]
        protected AnimationCurve m_PrizeScaleCurve;

        [Header("Audio")]
        [SerializeField]
        protected string m_audioGiftStart;

        [SerializeField]
        protected string m_audioGiftOpen;

        [Header("Buttons")]
        [SerializeField]
        protected Button m_OpenButton;

        [SerializeField]
        protected Animator m_OpenButtonAnimator;

        [SerializeField]
        protected Button m_OpenAgainButton;

        [SerializeField]
        protected Animator m_OpenAgainButtonAnimator;

        [SerializeField]
        protected Button m_OpenFreeButton;

        [SerializeField]
        protected Animator m_OpenFreeButtonAnimator;

        [SerializeField]
        protected Text m_OpenFreeButtonText;

        [Header("Close button")]
        [SerializeField]
        protected float m_CloseBtnShowDelay;

        [SerializeField]
        protected Button m_CloseButton;

        [SerializeField]
        protected Animator m_CloseButtonAnimator;

        [SerializeField]
        protected CoinsPanelView m_CoinsPanel;

        [SerializeField]
        protected FlyItemsSpawner m_FlyItemsSpawner;

        [SerializeField]
        protected RectTransform m_FlyItemsSpawnerStartRectTransform;

        [Header("Content")]
        [SerializeField]
        protected GiftsConfig m_GiftsConfig;

        [SerializeField]
        protected GiftsResources m_GiftsResources;

        /// <summary>
        /// Set by each Show from onGiftOpened and invoked once per granted gift, inside the
        /// OnShowReward listener.
        /// </summary>
        private Action OnOpenGiftEvent;

        /// <summary>
        /// Close callback from Show, invoked at the end of Hide(false) or of HideCoroutine.
        /// </summary>
        private Action OnDisappearanceEvent;

        /// <summary>
        /// Coins panel state saved by OnGiftOpenFinished before it hides the panel, and restored
        /// for the next gift. It starts false and is never reset, so a gift keeps whatever value
        /// was saved last.
        /// </summary>
        private bool m_isCoinsBarVisible;

        private int m_CompletedLevel;

        /// <summary>
        /// Coroutine handles are kept so that Show and Hide can stop a running one before starting
        /// another.
        /// </summary>
        private Coroutine m_CheckNextGiftAvailabilityCoroutine;

        private Coroutine m_ShowCloseBtnCoroutine;

        private Coroutine m_HideCoroutine;

        /// <summary>
        /// Remembers whether the last non-again ShowButtons delayed the close button; "again" mode
        /// hides that button only when this is false.
        /// </summary>
        private bool m_withShowCloseBtnDelay;

        private bool m_showButtonsIsAgain;

        /// <summary>
        /// Gifts not yet opened. Each click handler lowers it before the open animation, so it
        /// already reads 0 while the last gift is opening.
        /// </summary>
        private int m_otherGiftsCount;

        private GiftConfig[] m_otherGifts;
        /// <summary>
        /// The gift on display, which the next tap opens; set only by
        /// CheckNextGiftAvailabilityCoroutine.
        /// </summary>
        private GiftConfig m_currentOtherGift;

        /// <summary>
        /// Passed to StartOpenGift: always true for a caller's list, and the inverse of is_free for
        /// a level's gift.
        /// </summary>
        private bool m_isVideo;

        /// <summary>
        /// When true, granting a gift also records m_CompletedLevel as a taken post-level reward.
        /// </summary>
        private bool m_isPostLevelGift;

        /// <summary>
        /// Hidden before it is replaced and again on Hide, so only one shower's object stays
        /// visible.
        /// </summary>
        private IOverrideItemShower m_currentItemShower;

        /// <summary>
        /// Open and OpenAgain share one handler, so "again" opens take the same ad path as the
        /// first.
        /// </summary>
        private void Awake()
        {
            m_OpenButton.onClick.AddListener(OnOpenBtnClick);
            m_OpenAgainButton.onClick.AddListener(OnOpenBtnClick);
            m_OpenFreeButton.onClick.AddListener(OnOpenFreeBtnClicked);
            m_CloseButton.onClick.AddListener(OnCloseBtnClick);
        }

        /// <summary>
        /// A gift is worth showing when it grants an item the user can still get: any amount of a
        /// stackable item, or an item the user does not own yet.
        /// </summary>
        private bool IsEligible(GiftConfig gift)
        {
            Model.Item.IItem item = gift.GetGiftItem();
            // A gift whose item is null is never eligible, so the window hides when the next gift
            // has no item.
            return item != null && (item.Stackable || !m_user.HasItem(item.Id));
        }

        /// <summary>
        /// On rejected input only onGiftWindowClosed runs, synchronously, and no window state is
        /// changed.
        /// </summary>
        public void Show(GiftConfig[] otherGifts, int completedLevel, Action onGiftOpened, Action onGiftWindowClosed)
        {
            // An empty gift list with a positive level takes the post-level path, which checks
            // only the level's own gift. Any other input, including level 0 or below, must pass
            // CanShowGiftWindow.
            if (otherGifts.Length == 0 && completedLevel > 0)
            {
                if (m_GiftsConfig == null)
                {
                    Debug.LogError("Post level gift : null config");
                    onGiftWindowClosed?.Invoke();
                    return;
                }
                else
                {
                    // The gift of the completed level, unless it was taken already.
                    PostLevelGifts levelGifts = m_GiftsConfig.postLevelsGifts.Find(i => i.level_number == completedLevel);

                    // Fails when the level has no config entry or its reward is already listed as
                    // taken.
                    if (levelGifts == null || !BaseCanShowGift(completedLevel))
                    {
                        Debug.Log($"Post level gift: no gift to take for level {completedLevel}");
                        onGiftWindowClosed?.Invoke();
                        return;
                    }

                    m_OpenButton.interactable = true;
                    m_OpenFreeButton.interactable = true;

                    m_otherGiftsCount = 0;
                    m_otherGifts = new GiftConfig[0];
                    m_CompletedLevel = completedLevel;

                    // The configured gifts, up to the level's count, go through the same flow as
                    // gifts passed in by the caller; a free level gift opens without an ad.
                    m_otherGifts = m_GiftsConfig.m_gifts.Take(levelGifts.max_gifts_count ?? m_GiftsConfig.m_gifts.Count).ToArray();
                    m_isVideo = !levelGifts.is_free;
                    m_isPostLevelGift = true;
                }
            }
            else
            {
                // Passes if the level's gift is untaken or any listed gift is eligible. A pass on
                // the level alone can still show a list whose first gift is ineligible, and the
                // first check then hides the window at once.
                if (!CanShowGiftWindow(completedLevel, otherGifts))
                {
                    Debug.Log("Can't show gift");
                    onGiftWindowClosed?.Invoke();
                    return;
                }

                m_otherGifts = otherGifts;
                m_CompletedLevel = completedLevel;
                // A caller's list always goes through the video path of StartOpenGift.
                m_isVideo = true;
                m_isPostLevelGift = false;
            }

            // For a level gift with max_gifts_count 2 and five configured gifts, this is 2; a null
            // count keeps all five.
            m_otherGiftsCount = m_otherGifts.Length;
            m_OpenedGiftsCount = 0;

            // Activated before StartCoroutine, since Unity can't start a coroutine on an inactive
            // GameObject.
            gameObject.SetActive(true);

            ShowButtons(false);

            OnDisappearanceEvent = onGiftWindowClosed;
            OnOpenGiftEvent = onGiftOpened;

            // The coins panel is hidden whenever there are gifts to open.
            HideUnstableElements();
          
            // A previous check is stopped so that two checks never race on m_currentOtherGift.
            if (m_CheckNextGiftAvailabilityCoroutine != null)
            {
                StopCoroutine(m_CheckNextGiftAvailabilityCoroutine);
                m_CheckNextGiftAvailabilityCoroutine = null;
            }

            // With its default delay of 0 the coroutine never yields, so the first gift appears,
            // or Hide(true) starts, before Show returns.
            m_CheckNextGiftAvailabilityCoroutine = StartCoroutine(CheckNextGiftAvailabilityCoroutine());

            NoopAnalytics.SendEvent(AnalyticsData.events.giftClaimShow);
        }

        private IEnumerator ShowPrizeScale()
        {
            float time = m_PrizeScaleCurve[m_PrizeScaleCurve.length - 1].time;

            float t = 0f;

            while (t < time)
            {
                t += Time.unscaledDeltaTime;

                m_PrizeTransform.localScale = Vector3.one * m_PrizeScaleCurve.Evaluate(t);

                yield return null;
            }
        }

        /// <summary>
        /// The gifts a level's result offers.
        /// </summary>
        public void Init(GiftConfig[] gifts)
        {
            m_resultGifts = gifts ?? new GiftConfig[0];
        }

        /// <summary>
        /// True when at least one result gift is eligible; post-level gifts are not considered
        /// here.
        /// </summary>
        public bool CheckCanShowAnyGift()
        {
            return m_resultGifts.Any(IsEligible);
        }

        /// <summary>
        /// Shows the result's gifts; claiming one raises OnClickClaimEveryday.
        /// </summary>
        public void Show()
        {
            // Closed by itself (its close button, or no gift left), the window lets the result go on as a gift that
            // can't be claimed does; a close by the result's own Hide(false) has gone on already.
            Show(m_resultGifts, 0, () => OnClickClaimEveryday?.Invoke(), () => { if (m_HideCoroutine != null) OnCantClaimEvent?.Invoke(); });
        }

        /// <summary>
        /// For example, a taken level reward with a list of one owned non-stackable item and one
        /// stackable item passes, because of the stackable item.
        /// </summary>
        public bool CanShowGiftWindow(int completedLevelIndex, GiftConfig[] otherGifts)
        {
            if (BaseCanShowGift(completedLevelIndex))
            {
                return true;
            }

            foreach (GiftConfig gift in otherGifts)
            {
                if (IsEligible(gift))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// False when no config is assigned or no entry matches the level.
        /// </summary>
        private bool BaseCanShowGift(int completedLevelIndex)
        {
            if (m_GiftsConfig == null)
                return false;

            foreach (PostLevelGifts levelGifts in m_GiftsConfig.postLevelsGifts)
            {
                if (levelGifts.level_number == completedLevelIndex)
                {
                    bool rewardNotTaken = !m_user.UserModel.PostLevelRewardsCompletedLevels.Contains(completedLevelIndex);
                    // The first entry whose level equals the completed level decides the
                    // result; later entries for the same level are never checked.
                    return rewardNotTaken;
                }
            }

            return false;
        }

        /// <summary>
        /// Normal mode shows Open and OpenFree and either delays the close button or shows it at
        /// once. "Again" mode shows only OpenAgain.
        /// </summary>
        public void ShowButtons(bool isAgain = false, bool withShowCloseBtnDelay = true)
        {
            m_OpenButton.gameObject.SetActive(true);
            m_OpenFreeButton.gameObject.SetActive(true);

            m_showButtonsIsAgain = isAgain;

            m_CoinsPanel.gameObject.SetActive(m_CoinsPanel.gameObject.activeSelf);

            m_OpenButton.interactable = true;
            m_OpenFreeButton.interactable = true;

            if (isAgain)
            {
                m_OpenAgainButton.interactable = true;
                m_OpenAgainButton.gameObject.SetActive(true);

                m_OpenButton.gameObject.SetActive(false);
                m_OpenFreeButton.gameObject.SetActive(false);

                if (!m_withShowCloseBtnDelay)
                    m_CloseButton.gameObject.SetActive(false);
            }
            else
            {
                m_OpenAgainButton.gameObject.SetActive(false);

                // The close button is hidden first and then shown by a fresh coroutine, so an
                // earlier pending show can't reveal it early.
                if (withShowCloseBtnDelay)
                {
                    m_CloseButton.gameObject.SetActive(false);
                    m_withShowCloseBtnDelay = true;

                    ClearCloseButtonCoroutine();
                    m_ShowCloseBtnCoroutine = StartCoroutine(ShowCloseBtnCoroutine(m_CloseBtnShowDelay));
                }
                else
                {
                    m_withShowCloseBtnDelay = false;
                    m_CloseButton.gameObject.SetActive(true);

                    ClearCloseButtonCoroutine();
                }
            }
        }

        /// <summary>
        /// Opens m_currentOtherGift by the ad route; the shown gift is whatever the last
        /// availability check picked.
        /// </summary>
        private void OnOpenBtnClick()
        {
            NoopAnalytics.SendEvent(AnalyticsData.events.giftClaimClick);

            GiftConfig giftConfig = m_currentOtherGift;

            // Lowered as soon as the button is tapped, before StartOpenGift reports any outcome.
            m_otherGiftsCount--;

            // The gift's position in the list; for example, the third gift gives index 2 and the
            // placement becomes the prefix followed by "2".
            int index = Array.IndexOf(m_otherGifts, giftConfig);
            string placement = Constant.GetPlacementPrefix(giftConfig.m_id) + index;

            var parameters = new Dictionary<string, object>();
            parameters.Add(Constant.Params.level, m_CompletedLevel);
            parameters.Add(Constant.Params.item, giftConfig.m_id);
            parameters.Add(Constant.Params.type, "loot");
            parameters.Add(Constant.Params.giftBoxCount, m_otherGiftsCount);
            parameters.Add(Constant.Params.chestClicked, true); // the gift is opened by any way

            // The placement and parameters are captured before the call, so the callback runs with
            // the values from this click. The method itself is also passed for a gift that opens
            // without an ad, so either path routes into OnOpenBtnClicked, once; an ad that can't be
            // shown is reported through OnCantClaimEvent.
            Gifts.Instance.StartOpenGift(delegate { OnOpenBtnClicked(placement, parameters); }, placement, parameters, m_isVideo, OnOpenBtnClicked, () => OnCantClaimEvent?.Invoke());
        }

        private void OnCloseBtnClick()
        {
            OnCloseButtonClicked();
        }

        /// <summary>
        /// Picks by the remaining count. For three gifts, a count of 3 gives index 0 and a count of
        /// 2 gives index 1. The check runs only right after Show or while the count is above 0, so
        /// the index stays in range.
        /// </summary>
        private GiftConfig GetCurrentGiftConfig()
        {
            if (m_otherGifts == null || m_otherGifts.Length == 0)
                return null;

            // The first gift not opened yet: the remaining count drops as each gift is opened.
            return m_otherGifts[m_otherGifts.Length - m_otherGiftsCount];
        }

      
        /// <summary>
        /// Replaces the displayed reward with m_currentOtherGift and sets the multi-gift animation
        /// flag.
        /// </summary>
        private void ApplyGiftConfig()
        {
            //hide animator to prevent a flash of the empty content
            m_GiftRewardAnimator.gameObject.SetActive(false);

            m_GiftReward3DObject.DisableObjects();
            // The gift's item is shown by the first shower that supports it, the default one otherwise.
            m_currentItemShower?.Hide();
            m_currentItemShower = _overrideGiftShowers.FirstOrDefault(x => x.IsSupportItem(m_currentOtherGift)) ?? new DefaultItemShower();
            // The shower's callback recentres the reward transform through OnItemShowed.
            m_currentItemShower.Show(m_currentOtherGift, m_GiftReward3DObject, rewardTransform => OnItemShowed(m_currentOtherGift, rewardTransform, m_OpenedGiftsCount));

            // Uses the total list length, not the remaining count, so a two-gift list keeps
            // IsMultiGift true for both gifts.
            if (m_otherGifts.Length <= 1)
                m_GiftRewardAnimator.SetBool(Constant.AnimatorProperties.IsMultiGift, false);
            else
                m_GiftRewardAnimator.SetBool(Constant.AnimatorProperties.IsMultiGift, true);
            
            //show game object again
            m_GiftRewardAnimator.gameObject.SetActive(true);
        }

        /// <summary>
        /// Opens the current gift without StartOpenGift, plays the start sound and reports
        /// chestClicked as false.
        /// </summary>
        private void OnOpenFreeBtnClicked()
        {
            m_audioManager.TryPlaySound(m_audioGiftStart);

            GiftConfig giftConfig = m_currentOtherGift;

            m_otherGiftsCount--;

            int index = Array.IndexOf(m_otherGifts, giftConfig);

            var parameters = new Dictionary<string, object>();
            parameters.Add(Constant.Params.level, m_CompletedLevel);
            parameters.Add(Constant.Params.item, giftConfig.m_id);
            parameters.Add(Constant.Params.type, "loot");
            parameters.Add(Constant.Params.giftBoxCount, m_otherGiftsCount);
            parameters.Add(Constant.Params.chestClicked, false);

            OnOpenBtnClicked(Constant.GetPlacementPrefix(giftConfig.m_id) + index, parameters);
        }

        private void OnOpenBtnClicked(string placement, Dictionary<string, object> parameters)
        {
            // Counts every opened gift. With gifts still remaining, the buttons come back in
            // "again" mode; its button shows once this gift has opened, so no tap opens it twice.
            m_OpenedGiftsCount++;

            if (m_otherGiftsCount > 0)
                ShowButtons(true);
            else
            {
                HideUnstableElements();

                m_OpenButton.gameObject.SetActive(false);
                m_OpenFreeButton.gameObject.SetActive(false);
            }

            // OpenAgain stays hidden while the gift animates, even in "again" mode.
            m_OpenAgainButton.gameObject.SetActive(false);

            // Starts the open animation; OnGiftOpenFinished sets the flag back to false.
            m_GiftAnimator.SetBool(Constant.AnimatorProperties.IsOpenGift, true);

            // AddListenerOnce makes each open register its own grant, which fires once when the
            // animator raises OnShowReward.
            m_GiftAnimatorEventListener.EventInvokers[Constant.AnimatorEvents.OnShowReward].AddListenerOnce(() =>
            {
                // FirstGift is true only for the first gift opened in this window.
                m_GiftRewardAnimator.SetBool(Constant.AnimatorProperties.FirstGift, m_OpenedGiftsCount == 1);

                // The reward is collected only when the animator raises OnShowReward. If the
                // animation never reaches that event, no reward is granted. A level's gift is
                // recorded as taken in the same save.
                if (m_isPostLevelGift && !m_user.UserModel.PostLevelRewardsCompletedLevels.Contains(m_CompletedLevel))
                    m_user.UserModel.PostLevelRewardsCompletedLevels.Add(m_CompletedLevel);
                // Grants the gift to m_user and saves it through the command factory.
                DefaultGetGift.Apply(m_user, m_SaveUserCommandFactory, m_currentOtherGift);
                OnGiftCollected(m_currentOtherGift.GetGiftItem(), m_OpenedGiftsCount);
                OnOpenGiftEvent?.Invoke();
            });

            // When the open animation completes, the flow moves on to the next gift.
            m_GiftAnimatorEventListener.EventInvokers[Constant.AnimatorEvents.OnOpenComplete].AddListenerOnce(() =>
            {
                OnGiftOpenFinished();
            });
        }

        /// <summary>
        /// Stops a pending close-button reveal and clears its handle.
        /// </summary>
        private void ClearCloseButtonCoroutine()
        {
            if (m_ShowCloseBtnCoroutine != null)
            {
                StopCoroutine(m_ShowCloseBtnCoroutine);
                m_ShowCloseBtnCoroutine = null;
            }
        }

        /// <summary>
        /// Resets the open animation and, while gifts remain, starts the check for the next one.
        /// When none remain, nothing here closes the window; it stays open until Hide is called.
        /// </summary>
        private void OnGiftOpenFinished()
        {
            m_GiftAnimator.SetBool(Constant.AnimatorProperties.IsOpenGift, false);

            // After the second gift the shown objects and the FirstGift flag are cleared.
            if (m_OpenedGiftsCount == 2)
            {
                m_GiftReward3DObject.DisableObjects();
                m_GiftRewardAnimator.SetBool(Constant.AnimatorProperties.FirstGift, false);
            }

            if (m_otherGiftsCount > 0)
            {
                m_CheckNextGiftAvailabilityCoroutine = StartCoroutine(CheckNextGiftAvailabilityCoroutine());
                // The coins panel state is stored first, so the next check can restore it after
                // the panel is hidden.
                m_isCoinsBarVisible = m_CoinsPanel.gameObject.activeSelf;
                m_CoinsPanel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Puts the shown reward at the centre of its parent; the Vector2 becomes a Vector3 with z
        /// set to 0.
        /// </summary>
        private void OnItemShowed(GiftConfig giftConfig, Transform giftRewardTransform, int prevOpenedGiftsCount)
        {
            giftRewardTransform.localPosition = Vector2.zero;
        }

        /// <summary>
        /// Starts the flying-items effect from the world position of the start RectTransform.
        /// </summary>
        private void OnGiftCollected(Model.Item.IItem giftItem, int openedGiftIndex)
        {
            m_FlyItemsSpawner.StartPosition = m_FlyItemsSpawnerStartRectTransform.position;
            m_FlyItemsSpawner.Play();
        }

        /// <summary>
        /// The delay is measured in realtime, so it still runs while Time.timeScale is 0.
        /// </summary>
        private IEnumerator CheckNextGiftAvailabilityCoroutine(float delay = 0f)
        {
            if (delay > 0f)
                yield return new WaitForSecondsRealtime(delay);

            GiftConfig nextGiftConfig = GetCurrentGiftConfig();
            m_currentOtherGift = nextGiftConfig;

            // Only the next gift in order is checked. For example, an owned non-stackable item in
            // second place closes the window even if the third gift is eligible.
            if (nextGiftConfig != null && IsEligible(nextGiftConfig))
            {
                ApplyGiftConfig();
                // The first gift keeps the buttons Show set up; the next ones come in "again" mode.
                if (m_OpenedGiftsCount > 0)
                    ShowButtons(true, false);
                // Restores the coins panel to its saved state for the gift now on display.
                OnShowCoinsBar(m_isCoinsBarVisible);
            }
            else
            {
                Hide(true);
            }
        }

        private void OnShowCoinsBar(bool isShow)
        {
            m_CoinsPanel.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Realtime wait, so the close button still appears while the game is paused.
        /// </summary>
        private IEnumerator ShowCloseBtnCoroutine(float delay)
        {
            yield return new WaitForSecondsRealtime(delay);

            m_CloseButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// The close button is hidden first so that a second tap can't start another hide.
        /// </summary>
        private void OnCloseButtonClicked()
        {
            m_CloseButton.gameObject.SetActive(false);

            Hide(true);
        }

        /// <summary>
        /// All three coroutines are stopped first, so that no pending check, button reveal or
        /// earlier hide can act after this call.
        /// </summary>
        public void Hide(bool isAnimate)
        {
            if (m_CheckNextGiftAvailabilityCoroutine != null)
            {
                StopCoroutine(m_CheckNextGiftAvailabilityCoroutine);
                m_CheckNextGiftAvailabilityCoroutine = null;
            }

            if (m_ShowCloseBtnCoroutine != null)
            {
                StopCoroutine(m_ShowCloseBtnCoroutine);
                m_ShowCloseBtnCoroutine = null;
            }

            if (m_HideCoroutine != null)
            {
                StopCoroutine(m_HideCoroutine);
                m_HideCoroutine = null;
            }

            // The closing event depends on whether any gifts were left unopened.
            if (m_otherGiftsCount > 0)
                NoopAnalytics.SendEvent(AnalyticsData.events.invasionGiftClosed);
            else
                NoopAnalytics.SendEvent(AnalyticsData.events.giftClaimEnd);

            m_GiftReward3DObject.DisableObjects();
            m_currentItemShower?.Hide();

            if (isAnimate)
            {
                // The close callback waits for the coroutine, so the caller hears of it only after
                // the delay.
                m_HideCoroutine = StartCoroutine(HideCoroutine(m_HideWindowDelay));
            }
            else
            {
                gameObject.SetActive(false);

                // The follow-up tasks run only once every gift has been opened; the close
                // callback always runs, so the caller's flow goes on.
                if (m_otherGiftsCount == 0)
                {
                    // Searches the loaded scene for the tasks manager; the tasks are skipped if
                    // none is found.
                    var nextLevelTasksManager = FindObjectOfType<TasksCarousel.NextLevelTasksManager>();

                    if (nextLevelTasksManager != null)
                        nextLevelTasksManager.ShowTasks(1f);
                }

                OnDisappearanceEvent?.Invoke();
            }
        }

        /// <summary>
        /// Does what the immediate branch of Hide does, after the delay. Its handle stays set after
        /// it finishes, which the parameterless Show's close callback reads.
        /// </summary>
        private IEnumerator HideCoroutine(float delay)
        {
            yield return new WaitForSecondsRealtime(delay);

            gameObject.SetActive(false);

            if (m_otherGiftsCount == 0)
            {
                var nextLevelTasksManager = FindObjectOfType<TasksCarousel.NextLevelTasksManager>();

                if (nextLevelTasksManager != null)
                    nextLevelTasksManager.ShowTasks(1f);
            }

            OnDisappearanceEvent?.Invoke();
        }

        /// <summary>
        /// The isAgain value from the last ShowButtons call.
        /// </summary>
        public bool ShowButtonsIsAgain
        {
            get
            {
                return m_showButtonsIsAgain;
            }
        }

        /// <summary>
        /// Only hides the coins panel, and only while gifts remain; it never shows the panel.
        /// </summary>
        private void HideUnstableElements()
        {
            if (m_otherGiftsCount != 0)
            {
                m_CoinsPanel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fallback shower: it accepts every gift, activates the 3D target object and calls back at
        /// once with its transform.
        /// </summary>
        public class DefaultItemShower : IOverrideItemShower
        {
            private GiftsResources GiftsResources { get; }

            public bool IsSupportItem(GiftConfig gift)
            {
                return true;
            }

            public void Show(GiftConfig gift, UI3DObject ui3dObj, Action<Transform> callback)
            {
                ui3dObj.TargetObject.gameObject.SetActive(true);

                callback(ui3dObj.TargetObject);
            }

            public void Hide()
            {
            }
        }

        /// <summary>
        /// ApplyGiftConfig uses the first shower whose IsSupportItem returns true. Show must invoke
        /// the callback with the reward transform, which is then recentred. Hide is called before
        /// the shower is replaced and when the window hides.
        /// </summary>
        public interface IOverrideItemShower
        {
            bool IsSupportItem(GiftConfig gift);
            void Show(GiftConfig gift, UI3DObject ui3dObj, Action<Transform> callback);
            void Hide();
        }
    }
}
