/*
 * Connects the reward panel to the shared reward state. While enabled, it shows the current coin
 * count and tells the view through ShowRewardSignal that the item may appear. A click credits the
 * coins to the user, saves, and fires OpenRewardSignal, so the view hides the item and schedules
 * the next reward. Closing the info panel fires the closing signal, which releases the view's
 * frozen timer.
 */
using Commands.custom;
using MetaPeriodicReward.Model;
using Model.Item.Currency;
using Model.User;
using UnityEngine;
using Zenject;

public class PeriodicRewardUiManager : MonoBehaviour
{
    [SerializeField]
    private PeriodicRewardPanel m_rewardPanel;
    [SerializeField]
    private PeriodicRewardInfoPanel m_rewardInfoPanel;

    private PeriodicRewardData m_periodicReward;
    private SignalBus m_signalBus;
    private User m_user;
    private SaveUserCommand m_saveUserCommand;

    [Inject]
    private void Initialize(PeriodicRewardData periodicReward, SignalBus signalBus, User user, SaveUserCommand.Factory saveUserCommandFactory)
    {
        m_periodicReward = periodicReward;
        m_signalBus = signalBus;
        m_user = user;
        m_saveUserCommand = saveUserCommandFactory.Create();
    }

    private void OnDestroy()
    {
        m_periodicReward.OnCurrentRewardChanged -= OnCurrentRewardChanged;
    }

    /// <summary>
    /// While the reward's interface is up, the reward item may show.
    /// </summary>
    private void OnEnable()
    {
        m_periodicReward.OnCurrentRewardChanged += OnCurrentRewardChanged;
        m_rewardPanel.Button.onClick.AddListener(OnRewardItemClick);
        m_rewardInfoPanel.CloseButton.onClick.AddListener(OnRewardInfoClose);
        // Refreshes the shown count at once, since the data may have changed while the panel was
        // disabled.
        OnCurrentRewardChanged();
        m_signalBus.Fire(new ShowRewardSignal { IsShowReward = true });
    }

    private void OnDisable()
    {
        m_rewardPanel.Button.onClick.RemoveListener(OnRewardItemClick);
        m_rewardInfoPanel.CloseButton.onClick.RemoveListener(OnRewardInfoClose);
        // The view hides the item and stops adding to its show time until the panel is enabled
        // again.
        m_signalBus.Fire(new ShowRewardSignal { IsShowReward = false });
    }
    
    private void OnCurrentRewardChanged()
    {
        m_rewardPanel.SetRewardCount(m_periodicReward.RewardCount);
    }

    /// <summary>
    /// The reward goes into the user, who is saved; then the reward opens and its info panel shows.
    /// </summary>
    private void OnRewardItemClick()
    {
        // The count is read before the signal fires, because the view's handler schedules a new
        // reward and draws a new RewardCount.
        int count = m_periodicReward.RewardCount;
        m_user.AddItem(new CoinsCurrency { Value = count });
        m_saveUserCommand.Execute();
        m_signalBus.Fire(new OpenRewardSignal { IsOpening = true });
        m_rewardInfoPanel.Show(count);
    }

    private void OnRewardInfoClose()
    {
        m_rewardInfoPanel.Hide();
        // Unfreezes the view's timer.
        m_signalBus.Fire(new OpenRewardSignal { IsOpening = false });
    }
}
