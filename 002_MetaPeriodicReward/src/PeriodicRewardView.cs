using MetaPeriodicReward.Model;
using UnityEngine;
using Zenject;

/// <summary>
/// Scene view that shows or hides the reward item and saves progress through a command created once
/// at injection.
/// </summary>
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

    /// <summary>
    /// Both flags start false, so nothing shows before a signal arrives.
    /// </summary>
    private bool m_isFreeze;
    private bool m_needShowReward;

    private Coroutine m_timerCoroutine;

    private PeriodicRewardConfig.PeriodicRewardItem m_nextConfig;
    private PeriodicRewardConfig.PeriodicRewardItem m_currentConfig;
    private SignalBus m_signalBus;

    private PeriodicReward m_periodicReward;
    private ModulesController m_modulesController;
    private SavePeriodicRewardCommand m_savePeriodicRewardCommand;

    [Inject]
    private void Initialize(
        SignalBus signalBus,
        PeriodicReward data,
        ModulesController modulesController,
        SavePeriodicRewardCommand.Factory commandFactory)
    {
        m_signalBus = signalBus;
        m_periodicReward = data;
        m_modulesController = modulesController;
        // One save command is created per view and reused for every save.
        m_savePeriodicRewardCommand = commandFactory.Create();
    }

    private void OnDestroy()
    {
    }

    private void OnEnable()
    {
        // Subscribes on every enable and never removes this handler in OnDisable or OnDestroy, so
        // enabling twice adds it twice.
        m_periodicReward.OnCurrentRewardChanged += OnCurrentRewardChanged;
    }
    
    private void OnDisable()
    {
        // Removing handlers from the signal bus here means opening and showing signals are ignored
        // while the view is disabled.
        m_signalBus.Unsubscribe<OpenRewardSignal>(OnOpenReward);
        m_signalBus.Unsubscribe<ShowRewardSignal>(OnShowReward);
    }

    private void OnCurrentRewardChanged()
    {
    }

    private void OnOpenReward(OpenRewardSignal signal)
    {
    }

    private void OnShowReward(ShowRewardSignal signal)
    {
    }

    private void ShowRewardItem(bool isShow)
    {
    }
}
