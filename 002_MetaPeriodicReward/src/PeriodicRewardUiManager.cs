using UnityEngine;
using Zenject;

/// <summary>
/// Hosts the reward panel and info panel and listens for current-reward changes while enabled.
/// </summary>
public class PeriodicRewardUiManager : MonoBehaviour
{
    [SerializeField]
    private PeriodicRewardPanel m_rewardPanel;
    [SerializeField]
    private PeriodicRewardInfoPanel m_rewardInfoPanel;

    private PeriodicReward m_periodicReward;

    [Inject]
    private void Initialize(PeriodicReward periodicReward)
    {
        m_periodicReward = periodicReward;
    }

    private void OnDestroy()
    {
        // Unsubscribes in OnDestroy even though OnEnable subscribes, so the handler stays attached
        // across disable and enable.
        m_periodicReward.OnCurrentRewardChanged -= OnCurrentRewardChanged;
    }

    private void OnEnable()
    {
        m_periodicReward.OnCurrentRewardChanged += OnCurrentRewardChanged;
    }

    private void OnDisable()
    {
    }
    
    private void OnCurrentRewardChanged()
    {
    }

    private void OnRewardItemClick()
    {
    }

}
