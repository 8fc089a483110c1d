/*
 * Drives the loss result panel. Show subscribes the button handlers and reports the failed level,
 * and Hide removes those handlers, so calling Show a second time without Hide adds each listener
 * twice. Replay and menu clicks are passed on as events. The bonus-time button requests a rewarded
 * video. On its callback a random draw either resets the user's next-level progress, saves the
 * user and returns to the menu, or grants a power-up.
 */
using Commands.custom;
using Model.User;
using System;
using UnityEngine;
using UnityEngine.UI;
using UI;
using System.Threading.Tasks;
using DG.Tweening;
using Zenject;

public class ResultLoseUIManager : MonoBehaviour
{
    [SerializeField] protected Button m_ToReplayButton;
    [SerializeField] protected Animator m_ToReplayButtonAnimator;
    [SerializeField] protected Button m_ToMenuButton;
    [SerializeField] protected Button m_bonusTimeButton;
    [SerializeField] protected Animator m_bonusTimeButtonAnimator;
    public event Action OnToReplayButtonClickedEvent;
    public event Action OnToMenuButtonClickedEvent;

    /// <summary>
    /// Stores the value passed to Show, which is read only by the analytics fail event.
    /// </summary>
    private int m_levelProgression;

    [SerializeField] protected TMPro.TMP_Text m_moneyProfit;

    /// <summary>The coins the level paid, where the flying coins go.</summary>
    public TMPro.TMP_Text MoneyProfit => m_moneyProfit;

    [Inject] private SaveUserCommand.Factory m_saveUserCommandFactory;
    [Inject] private BombGameManager m_gameManager;
    [Inject] private User m_user;

    public void Show(int levelProgression)
    {
        gameObject.SetActive(true);
        m_ToReplayButton.onClick.AddListener(OnToReplayButtonClicked);
        m_ToMenuButton.onClick.AddListener(OnToMenuButtonClicked);
        m_bonusTimeButton.onClick.AddListener(OnClickBonusTime);
        m_levelProgression = levelProgression;

        SendFailEvent();
    }

    /// <summary>After a loss the panel offers the bonus time through an ad.</summary>
    public bool GetAvailableButtonStates(bool isVictory, int completedLevel, bool isSuperMultiplier)
    {
        // The result depends on isVictory alone.
        return !isVictory;
    }

    /// <summary>Prepares the panel for the level's result: the coins it paid and whether the bonus time is offered.</summary>
    public void Setup(int completedLevel, double softMoneyProfit, int softMoneyMultiplier, bool isSuperMultiplier, bool canShowBonusTime)
    {
        // The profit is rounded up, so 12.1 coins is shown as 13.
        m_moneyProfit.text = Mathf.CeilToInt((float)softMoneyProfit).ToString();
        m_bonusTimeButton.gameObject.SetActive(canShowBonusTime);
    }

    public void Hide()
    {
        m_ToReplayButton.onClick.RemoveListener(OnToReplayButtonClicked);
        m_ToMenuButton.onClick.RemoveListener(OnToMenuButtonClicked);
        m_bonusTimeButton.onClick.RemoveListener(OnClickBonusTime);
        gameObject.SetActive(false);
    }

    public void HideButtons()
    {
        m_bonusTimeButton.gameObject.SetActive(false);
        // With zero duration the replay button is placed at world Y 650 without any visible
        // animation.
        m_ToReplayButton.transform.DOMoveY(650, 0);
    }

    private void OnToReplayButtonClicked()
    {
        OnToReplayButtonClickedEvent?.Invoke();
    }

    private void OnToMenuButtonClicked()
    {
        OnToMenuButtonClickedEvent?.Invoke();
    }

    private void SendFailEvent()
    {
        AnalyticsSender.Instance.SendLevelFailedWithPowerUp(m_levelProgression);
    }

    private void OnClickBonusTime()
    {
        // Passes OnAddBonusTime as one of the callbacks, with the placement name "bonus_time".
        RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, OnAddBonusTime, null, "bonus_time");
        // The pressed flag is set right after the request, whether or not a video is shown.
        m_bonusTimeButtonAnimator.SetBool("pressed", true);
    }

    private void OnAddBonusTime()
    {
        Debug.LogError("BONUS TIME");

        RandomManager.Instance.AsyncRandomInt(
           new RandomIntRangeBehavior(m_user.GameProbability, 60f))
            .ContinueWith(task =>
            {
                // ContinueWith runs only after the task has ended, so reading Result does not
                // block. The scheduler is the synchronization context that was current when
                // OnAddBonusTime ran, so Hide and the save run on that context.
                var rand = task.Result;

                // Progress is reset only when there is some to lose; if NextLevelProgress is
                // already 0, a draw of 1 still falls through to a power-up.
                if (rand == 1 && m_user.NextLevelProgress != 0)
                {
                    m_user.SetNextLevelProgress(0);
                    m_saveUserCommandFactory.Create(m_user).Execute();
                    // Both ad cap counters go up by one, and only on this path.
                    FirebaseDependencies.AdConfig.CurrentCapSlot1++;
                    FirebaseDependencies.AdConfig.CurrentCapSlot2++;
                    Hide();
                    OnToMenuButtonClickedEvent?.Invoke();
                }
                else
                {
                    m_gameManager.AddPowerUp();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
    }
}
