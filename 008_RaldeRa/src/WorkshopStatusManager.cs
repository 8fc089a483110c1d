using UnityEngine;
using CALRIRO.Model;
using Model.Item;
using Model.User;
using Zenject;

/// <summary>
/// Holds the workshop, coefficient and cash machine configs and the injected model, and reports
/// whether each of those three upgrades is maxed, can be bought, or is offered through a rewarded
/// video.
/// </summary>
public class WorkshopStatusManager : MonoBehaviour
{
    /// <summary>
    /// Zenject calls this on injection, so the workshop and user are available only after the
    /// container has injected this component.
    /// </summary>
    [Inject]
    private void Initialize(Workshop data, User user) { }
    [SerializeField]
    private WorkshopConfig m_config;
    [SerializeField]
    private CashMachineConfig m_cashmachineConfig;
    [SerializeField]
    private CoefficientConfig m_coefficientConfig;

    private Workshop m_workshop;
    private IItem m_itemCoins;
    private User m_user;
    public WorkshopConfig Config { get; }
    public CashMachineConfig CashMachineConfig { get; }
    public WorkshopData Data { get; }
    public bool IsMaxWorkshop { get; }
    public bool IsMaxCoefficient { get; }
    public bool IsMaxCashMachine { get; }
    public bool IsRewardVideoWorkshop { get; }
    public bool IsCanUpgradeWorkshop { get; }
    public bool IsRewardedVideoCoefficient { get; }
    public bool IsCanUpgradeCoefficient { get; }
    public bool IsRewardedVideoCashMachine { get; }
    public bool IsCanUpgradeCashMachine { get; }
}
