/*
 * Drives the reward's timeline on a one-second coroutine and owns the reward item's visibility.
 * Scheduling draws a delay, lifetime and coin count from the config ranges into the shared data
 * and saves it. After the delay, the item shows while the UI allows it, and shown seconds count up
 * to its lifetime; then it hides and the next reward is scheduled. OpenRewardSignal freezes the
 * timer and collects a shown item, while ShowRewardSignal decides whether the item may appear.
 */
using System.Collections;
using System.Linq;
using MetaPeriodicReward.Model;
using RaldeRa;
using UnityEngine;
using Zenject;

public class PeriodicRewardView : MonoBehaviour
{
    [SerializeField]
    [Header("Module Registrar Model")]
    private ModuleRegistrar m_moduleRegistrar;

    [SerializeField]
    [Header("Periodic Reward Configuration")]
    protected PeriodicRewardConfig m_rewardConfig;

    [SerializeField]
    [Header("Reward item")]
    protected GameObject m_rewardItem;

    [SerializeField]
    private Animator m_rewardAnimator;

    private bool m_isFreeze;
    /// <summary>
    /// Stays false until a ShowRewardSignal says the UI is up, so the item cannot show before then.
    /// </summary>
    private bool m_needShowReward;

    private Coroutine m_timerCoroutine;

    private PeriodicRewardConfig.PeriodicRewardItem m_nextConfig;
    private PeriodicRewardConfig.PeriodicRewardItem m_currentConfig;
    private SignalBus m_signalBus;

    private PeriodicRewardData m_periodicReward;
    private ModulesController m_modulesController;
    private SavePeriodicRewardCommand m_savePeriodicRewardCommand;

    [Inject]
    private void Initialize(
        SignalBus signalBus,
        PeriodicRewardData data,
        ModulesController modulesController,
        SavePeriodicRewardCommand.Factory commandFactory)
    {
        m_signalBus = signalBus;
        m_periodicReward = data;
        m_modulesController = modulesController;
        m_savePeriodicRewardCommand = commandFactory.Create();
    }

    private void OnDestroy()
    {
        // Saves once more on the way out, since timer ticks change TimeLeft and ShowTime after the
        // last Schedule.
        m_savePeriodicRewardCommand.Execute();
    }

    /// <summary>
    /// A player with no reward scheduled yet gets the first one; a saved one goes on where it was.
    /// </summary>
    private void OnEnable()
    {
        m_periodicReward.OnCurrentRewardChanged += OnCurrentRewardChanged;
        m_signalBus.Subscribe<OpenRewardSignal>(OnOpenReward);
        m_signalBus.Subscribe<ShowRewardSignal>(OnShowReward);

        // A LifeTime of 0 starts from the first config entry; otherwise the config references are
        // rebuilt from the stored ids.
        if (m_periodicReward.LifeTime == 0)
            Schedule(m_rewardConfig.PeriodicRewardItemDatas[0]);
        else
            OnCurrentRewardChanged();
        m_timerCoroutine = StartCoroutine(Timer());
    }
    
    private void OnDisable()
    {
        m_periodicReward.OnCurrentRewardChanged -= OnCurrentRewardChanged;
        m_signalBus.Unsubscribe<OpenRewardSignal>(OnOpenReward);
        m_signalBus.Unsubscribe<ShowRewardSignal>(OnShowReward);
        StopCoroutine(m_timerCoroutine);
    }

    private void OnCurrentRewardChanged()
    {
        // Ids missing from the config fall back to entry 0 through GetConfig.
        m_currentConfig = GetConfig(m_periodicReward.CurrentRewardId);
        m_nextConfig = GetConfig(m_periodicReward.NextRewardId);
    }

    /// <summary>
    /// Opening the reward collects the shown item and schedules the next; the timer stands still
    /// while the reward is open.
    /// </summary>
    private void OnOpenReward(OpenRewardSignal signal)
    {
        m_isFreeze = signal.IsOpening;
        // Only a shown item is collected; opening with no item just freezes the timer.
        if (signal.IsOpening && m_rewardItem.activeSelf)
        {
            ShowRewardItem(false);
            Schedule(m_nextConfig);
        }
    }

    private void OnShowReward(ShowRewardSignal signal)
    {
        m_needShowReward = signal.IsShowReward;
        if (!m_needShowReward)
            ShowRewardItem(false);
    }

    private void ShowRewardItem(bool isShow)
    {
        // Repeat calls return early, so the animator bool is set only on a real change.
        if (m_rewardItem.activeSelf == isShow)
            return;
        m_rewardItem.SetActive(isShow);
        m_rewardAnimator.SetBool("IsShow", isShow);
    }

    /// <summary>
    /// Each second: the delay runs down, then the item shows while it may, for its lifetime; left
    /// alone, it goes and the next reward is scheduled.
    /// </summary>
    private IEnumerator Timer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // While frozen, neither the delay nor the show time advances.
            if (m_isFreeze)
                continue;
            // Example: TimeLeft 3 reaches 0 on the third tick, and that same tick goes on to the
            // show step.
            if (m_periodicReward.TimeLeft > 0)
                m_periodicReward.TimeLeft--;
            if (m_periodicReward.TimeLeft > 0)
                continue;
            // Example: with LifeTime 5 and the UI up, five ticks show the item and raise ShowTime
            // to 5; the sixth hides it and schedules. LifeTime 0 schedules without ever showing.
            // Hidden seconds don't use up the lifetime.
            if (m_periodicReward.ShowTime >= m_periodicReward.LifeTime)
            {
                ShowRewardItem(false);
                Schedule(m_nextConfig);
                continue;
            }
            ShowRewardItem(m_needShowReward);
            if (m_needShowReward)
                m_periodicReward.ShowTime++;
        }
    }

    private void Schedule(PeriodicRewardConfig.PeriodicRewardItem reward)
    {
        // CurrentRewardId is set last because its setter raises the change event, and the handlers
        // then read fields already updated.
        m_periodicReward.TimeLeft = reward.DelayTime.Random();
        m_periodicReward.LifeTime = reward.LifeTime.Random();
        m_periodicReward.RewardCount = reward.RewardCount.Random();
        m_periodicReward.ShowTime = 0f;
        m_periodicReward.NextRewardId = GetNext(reward).Id;
        m_periodicReward.CurrentRewardId = reward.Id;
        m_savePeriodicRewardCommand.Execute();
    }

    /// <summary>
    /// A cycle reward comes again; any other is followed by the next one, the last by itself.
    /// </summary>
    private PeriodicRewardConfig.PeriodicRewardItem GetNext(PeriodicRewardConfig.PeriodicRewardItem reward)
    {
        PeriodicRewardConfig.PeriodicRewardItem[] rewards = m_rewardConfig.PeriodicRewardItemDatas;
        // Example with three non-cycle entries: index 0 gives 1, 1 gives 2, and 2 gives min(3, 2)
        // = 2. IndexOf compares references, so an entry not in this array gives -1 + 1, which is
        // the first entry.
        return reward.IsCycle ? reward : rewards[System.Math.Min(System.Array.IndexOf(rewards, reward) + 1, rewards.Length - 1)];
    }

    private PeriodicRewardConfig.PeriodicRewardItem GetConfig(int id)
    {
        // An id with no matching entry yields the first entry, which also covers data never
        // scheduled.
        return m_rewardConfig.PeriodicRewardItemDatas.FirstOrDefault(item => item.Id == id) ?? m_rewardConfig.PeriodicRewardItemDatas[0];
    }
}
