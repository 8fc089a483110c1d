/*
 * Runs the end-of-level result flow. Setup stores the level outcome and prepares the victory or
 * lose panel. Open can scale the screen in, then calls TryShowNextScreen, which shows a gifts
 * window when one is available and otherwise the result panel or the lootbox. Clicks on both
 * panels are re-raised through this component's own events, so listeners subscribe only here.
 * AnimateApplyProfit flies coins to the panel's money label and runs the caller's callbacks after
 * a delay, and Hide or Close detaches the panel handlers and removes the window through UIManager.
 * Setup has to run before Open, since every later step reads the fields it fills.
 */
using System;
using DG.Tweening;
using RaldeRa.Gifts;
using UI.Framework;
using UI.Views.Panels;
using UniRx;
using UnityEngine;
using Zenject;

public class ResultUIScreen : MonoBehaviour
{
    [Inject] private UIManager m_uiManager;
    
    [Header("Confetti")] [SerializeField] protected FlyItemsSpawner m_FlyItemsSpawner;

    [Header("Result window")] [SerializeField] protected ResultVictoryUiManager m_ResultVictoryUIManager;

    [SerializeField] protected ResultLoseUIManager m_ResultLoseUIManager;

    [Header("Gifts window")] [SerializeField] protected GiftsManager m_GiftsManager;

    [Header("CoinsPanel")] [SerializeField] protected CoinsPanelView m_CoinsView;

    [Header("LootBox window")] [SerializeField] protected LootboxManager m_lootboxManager;

    /// <summary>
    /// Chooses which panel, victory or lose, each later step uses; Hide resets it to false.
    /// </summary>
    private bool m_IsVictory;

    private double m_SoftMoneyProfit;

    public bool IsShowed => gameObject.activeSelf;

    public event Action OnToMenuButtonClickedEvent;

    public event Action OnMultiplierAdClickedEvent;

    public event Action OnMultiplierAdNoThanksClickedEvent;

    public event Action OnToReplayButtonClickedEvent;

    public event Action<BonusLevelsController.BonusLevelProgress> OnClaimToolByAdEvent;

    public event Action<BonusLevelsController.BonusLevelProgress> OnDismissToolEvent;

    private int m_completedLevel;

    private double m_softMoneyProfit;

    private int m_softMoneyMultiplier;

    private bool m_isSuperMultiplier;

    private bool m_canShowFortuneWheel;

    /// <summary>
    /// Set by AnimateApplyProfit and read only when its delayed call fires, so after Hide nulls
    /// them a pending delayed call invokes nothing.
    /// </summary>
    private Action OnHideFirstItemFinished;

    private Action OnHideLastItemFinished;

    public ResultVictoryUiManager ResultVictoryUiManager => m_ResultVictoryUIManager;

    /// <summary>
    /// Only stores the outcome, hands the gift configs to GiftsManager and has the panel for the
    /// outcome compute its buttons and prepare itself; nothing becomes visible here.
    /// </summary>
    public void Setup(int completedLevel, bool isVictory, double softMoneyProfit, int softMoneyMultiplier,
        bool isSuperMultiplier, bool canShowFortuneWheel, GiftConfig[] bombsGifts)
    {
        m_IsVictory = isVictory;
        m_SoftMoneyProfit = softMoneyProfit;

        m_completedLevel = completedLevel;
        m_softMoneyProfit = softMoneyProfit;
        m_softMoneyMultiplier = softMoneyMultiplier;
        m_isSuperMultiplier = isSuperMultiplier;
        m_canShowFortuneWheel = canShowFortuneWheel;

        m_GiftsManager.Init(bombsGifts);

        // The handler captures this call's arguments, so claiming the everyday gift closes the
        // gifts window and shows the result panel with the values passed here.
        m_GiftsManager.OnClickClaimEveryday += () =>
        {
            m_GiftsManager.Hide(false);

            ShowResultScreen(completedLevel, softMoneyProfit, softMoneyMultiplier,
                isSuperMultiplier, canShowFortuneWheel);
        };

        m_GiftsManager.OnCantClaimEvent += OnGiftCantClaimEvent;

        if (m_IsVictory)
        {
            var buttonStates = m_ResultVictoryUIManager.GetAvailableButtonStates(isVictory, completedLevel, isSuperMultiplier, canShowFortuneWheel);
            m_ResultVictoryUIManager.Setup(completedLevel, m_SoftMoneyProfit, softMoneyMultiplier, isSuperMultiplier,
                buttonStates);
        }
        else
        {
            // Unlike the victory panel's, the lose panel's button states do not take the fortune
            // wheel flag.
            var buttonStates = m_ResultLoseUIManager.GetAvailableButtonStates(isVictory, completedLevel, isSuperMultiplier);
            m_ResultLoseUIManager.Setup(completedLevel, m_SoftMoneyProfit, softMoneyMultiplier, isSuperMultiplier,
                buttonStates);
        }
    }

    /// <summary>
    /// When a gift cannot be claimed, the gifts window closes; a win then goes on to the result
    /// panel and a loss to the lootbox.
    /// </summary>
    private void OnGiftCantClaimEvent()
    {
        m_GiftsManager.Hide(false);
        if (m_IsVictory)
        {
            ShowResultScreen(m_completedLevel, m_softMoneyProfit, m_softMoneyMultiplier,
                m_isSuperMultiplier, m_canShowFortuneWheel);
        }
        else
        {
            ShowResultLootBox();
        }
    }

    private void ShowResultLootBox()
    {
        m_lootboxManager.Show(this);
    }

    /// <summary>
    /// Subscribes to the victory panel and to the lose panel's replay and menu buttons, and shows the
    /// panel of the result.
    /// </summary>
    private void ShowResultScreen(int completedLevel, double softMoneyProfit, int softMoneyMultiplier,
        bool isSuperMultiplier, bool canShowFortuneWheel)
    {
        gameObject.SetActive(true);

        // Handlers are attached to both panels whatever the outcome, and Hide detaches the same
        // set; only the panel chosen by m_IsVictory is shown below.
        m_ResultVictoryUIManager.OnRemovedExtensionEvent += ShowResultLootBox;
                        
        m_ResultVictoryUIManager.OnToMenuButtonClickedEvent += OnToMenuButtonClicked;

        m_ResultVictoryUIManager.OnMultiplierAdClickedEvent += OnMultiplierAdClicked;
        m_ResultVictoryUIManager.OnMultiplierAdNoThanksClickedEvent += OnMultiplierAdNoThanksClicked;

        m_ResultVictoryUIManager.OnToReplayButtonClickedEvent += OnToReplayButtonClicked;

        m_ResultVictoryUIManager.OnClaimToolByAdEvent += OnClaimToolByAdClicked;
        m_ResultVictoryUIManager.OnDismissToolEvent += OnDismissToolClicked;

        m_ResultLoseUIManager.OnToReplayButtonClickedEvent += OnToReplayButtonClicked;
        m_ResultLoseUIManager.OnToMenuButtonClickedEvent += OnToMenuButtonClicked;

        if (m_IsVictory)
        {
            m_ResultVictoryUIManager.Show(completedLevel, softMoneyProfit, softMoneyMultiplier, isSuperMultiplier, canShowFortuneWheel);
        }
        else
        {
            m_ResultLoseUIManager.Show(completedLevel);
        }
    }

    public void Hide()
    {
        // Detaches the handlers that ShowResultScreen attaches to both panels.
        m_ResultVictoryUIManager.OnRemovedExtensionEvent -= ShowResultLootBox;
        m_ResultVictoryUIManager.OnToMenuButtonClickedEvent -= OnToMenuButtonClicked;

        m_ResultVictoryUIManager.OnMultiplierAdClickedEvent -= OnMultiplierAdClicked;
        m_ResultVictoryUIManager.OnMultiplierAdNoThanksClickedEvent -= OnMultiplierAdNoThanksClicked;

        m_ResultVictoryUIManager.OnToReplayButtonClickedEvent -= OnToReplayButtonClicked;

        m_ResultVictoryUIManager.OnClaimToolByAdEvent -= OnClaimToolByAdClicked;
        m_ResultVictoryUIManager.OnDismissToolEvent -= OnDismissToolClicked;
        m_ResultLoseUIManager.OnToReplayButtonClickedEvent -= OnToReplayButtonClicked;
        m_ResultLoseUIManager.OnToMenuButtonClickedEvent -= OnToMenuButtonClicked;

        // Nulling the callbacks stops a delayed call from AnimateApplyProfit that is still pending
        // from running them after the screen is removed.
        OnHideFirstItemFinished = null;
        OnHideLastItemFinished = null;
        m_CoinsView.Hide();
        m_uiManager.HideAndRemoveWindow(this);
        // Resets the outcome flag and the profit that AnimateApplyProfit uses for the coin flight.
        m_IsVictory = false;
        m_SoftMoneyProfit = 0;
    }

    /// <summary>
    /// Opens the result Setup prepared, growing in when animated. Without buttons the panel's offer buttons
    /// are hidden; then the gifts, the result panel or the lootbox follow (TryShowNextScreen).
    /// </summary>
    public void Open(bool animated, bool showButtons = true, bool showNextScreen = true)
    {
        if (animated)
        {
            // Starting from zero scale lets DOScale grow the screen to full size over
            // OpenCloseDuration, 0.3 s.
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, OpenCloseDuration);
        }

        if (!showButtons)
        {
            HideButtons();
        }

        if (showNextScreen)
        {
            TryShowNextScreen();
        }
    }

    /// <summary>
    /// Closes the result screen (Hide), shrinking first when animated; then the callback runs.
    /// </summary>
    public void Close(bool animated, Action onClosed = null)
    {
        // Without animation the screen hides at once and the callback runs immediately.
        if (!animated)
        {
            Hide();
            onClosed?.Invoke();
            return;
        }

        transform.DOScale(Vector3.zero, OpenCloseDuration).OnComplete(() =>
        {
            Hide();
            // The scale goes back to one after the shrink, so a later non-animated Open shows the
            // screen at full size.
            transform.localScale = Vector3.one;
            onClosed?.Invoke();
        });
    }

    /// <summary>
    /// The player goes home from the results: the menu shows.
    /// </summary>
    public void OnHomeButtonClick()
    {
        m_uiManager.ShowWithScale(UiScreen.Menu);
    }

    /// <summary>
    /// The player plays the level again: the game screen shows again.
    /// </summary>
    public void OnPlayAgainButtonClick()
    {
        // The search includes inactive objects and takes the first GameScreen found, so at least
        // one must exist in the scene.
        FindObjectsOfType<GameScreen>(true)[0].mainScreen.SetActive(true);
    }

    /// <summary>The level's starts and the timer's level, as the result's timer view shows them.</summary>
    public int TimerViewLevelStarts { get; private set; }

    public int TimerViewLevel { get; private set; }

    public void SetupTimerView(int levelStarts, int timerLevel)
    {
        TimerViewLevelStarts = levelStarts;
        TimerViewLevel = timerLevel;
    }

    /// <summary>
    /// Marks a tool's result view as used (kept), as when the level was played with that tool.
    /// </summary>
    public void ForceSetViewUsed(string view)
    {
        // The flag is kept in PlayerPrefs under ViewUsedKey followed by the view name, so it
        // persists between sessions; for view "x" the key "result_view_used_x" is set to 1.
        PlayerPrefs.SetInt(ViewUsedKey + view, 1);
    }

    private const float OpenCloseDuration = 0.3f;

    private const string ViewUsedKey = "result_view_used_";

    /// <summary>
    /// Gifts come first; otherwise the level decides. With no gift available, level 5 or above
    /// shows the result panel, while level 3, for example, goes straight to the lootbox.
    /// </summary>
    public void TryShowNextScreen()
    {
        if (m_GiftsManager.CheckCanShowAnyGift())
        {
            m_GiftsManager.Show();
            return;
        }

        if (m_completedLevel >= 5)
        {
            ShowResultScreen(m_completedLevel, m_softMoneyProfit, m_softMoneyMultiplier,
                m_isSuperMultiplier, m_canShowFortuneWheel);
        }
        else
        {
            ShowResultLootBox();
        }
    }

    /// <summary>
    /// Forwards only to the panel of the current outcome.
    /// </summary>
    public void HideButtons()
    {
        if (m_IsVictory)
        {
            m_ResultVictoryUIManager.HideButtons();
        }
        else
        {
            m_ResultLoseUIManager.HideButtons();
        }
    }

    /// <summary>
    /// These forwarders re-raise panel clicks through this screen's events; the tool events pass on
    /// the panel's progress object unchanged.
    /// </summary>
    private void OnMultiplierAdClicked()
    {
        OnMultiplierAdClickedEvent.Invoke();
    }

    private void OnMultiplierAdNoThanksClicked(bool isMultiplierAllowed)
    {
        OnMultiplierAdNoThanksClickedEvent.Invoke();
    }

    private void OnToReplayButtonClicked()
    {
        OnToReplayButtonClickedEvent.Invoke();
    }

    private void OnToMenuButtonClicked()
    {
        OnToMenuButtonClickedEvent.Invoke();
    }

    private void OnClaimToolByAdClicked(BonusLevelsController.BonusLevelProgress toolProgress)
    {
        OnClaimToolByAdEvent?.Invoke(toolProgress);
    }

    private void OnDismissToolClicked(BonusLevelsController.BonusLevelProgress toolProgress)
    {
        OnDismissToolEvent?.Invoke(toolProgress);
    }

    /// <summary>
    /// Only the victory panel has this sequence, so on a loss the call does nothing.
    /// </summary>
    public void DisableNoThanksSequence()
    {
        if (m_IsVictory)
        {
            m_ResultVictoryUIManager.DisableNoThanksSequence();
        }
    }

    /// <summary>
    /// Shows the coins panel while coins fly to the outcome panel's money label, then runs both
    /// callbacks after a delay; on a win the coins panel hides again at that point.
    /// </summary>
    public void AnimateApplyProfit(Action onFirstItemFinished, Action onLastItemFinished)
    {
        m_CoinsView.Show();
        if (m_IsVictory)
        {
            var IconTarget = m_ResultVictoryUIManager.VictoryMoneyProfit.gameObject;

            // Progress is 3 only when the multiplier is above 1 and the victory panel's
            // LoseMoneyProfit object is active, and 1.5 otherwise; it feeds both SpawnMultiplied
            // and the delay below. With multiplier 3, SpawnMultiplied gets 2 as its count.
            var progress = m_softMoneyMultiplier > 1 && m_ResultVictoryUIManager.LoseMoneyProfit.gameObject.activeSelf
                ? 3
                : 1.5f;

            m_FlyItemsSpawner.Spawn(m_SoftMoneyProfit, IconTarget, true);

            m_FlyItemsSpawner.SpawnMultiplied(m_SoftMoneyProfit, IconTarget, m_softMoneyMultiplier - 1, progress);

            // The wait is the spawner's tween duration for the same progress and count, plus a 0.5
            // s margin.
            this.DelayedCall(m_FlyItemsSpawner.GetItemTweenDuration(progress, m_softMoneyMultiplier - 1) + 0.5f,
                () =>
                {
                    OnHideFirstItemFinished?.Invoke();
                    OnHideLastItemFinished?.Invoke();
                    m_CoinsView.Hide();
                });
        }
        else
        {
            var IconTarget = m_ResultLoseUIManager.MoneyProfit.gameObject;

            m_FlyItemsSpawner.Spawn(m_SoftMoneyProfit, IconTarget, true);

            // On a loss the wait is a fixed 1 s, and the coins panel stays shown afterwards.
            this.DelayedCall(1.0f,
                () =>
                {
                    OnHideFirstItemFinished?.Invoke();
                    OnHideLastItemFinished?.Invoke();
                });
        }

        // The callbacks are stored after the delayed calls are scheduled. This still works because
        // the lambdas read the fields when they fire, not when they are created.
        OnHideFirstItemFinished = onFirstItemFinished;

        OnHideLastItemFinished = onLastItemFinished;
    }

    /// <summary>
    /// When the app resumes and no interstitial is showing, all displayed Android notifications are
    /// cleared after 0.2 s.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (!ApplicationHandler.IsInterstitialShow)
            {
                this.DelayedCall(0.2f, () => Unity.Notifications.Android.AndroidNotificationCenter.CancelAllDisplayedNotifications());
            }
        }
    }
}
