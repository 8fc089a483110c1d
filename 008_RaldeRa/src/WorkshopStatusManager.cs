/*
 * Answers the upgrade questions for three tracks: the workshop level, the coefficient level and
 * the cash machine level. Zenject supplies the Workshop data and the User through Initialize, and
 * the configs come from serialized fields. For each track, the next level is looked up one past
 * the current level, and null there means the track is maxed. The affordability checks compare the
 * user's coins with the price of that next level.
 */
using UnityEngine;
using CALRIRO.Model;
using Model.Item;
using Model.Item.Currency;
using Model.User;
using Zenject;

public class WorkshopStatusManager : MonoBehaviour
{
    [Inject]
    private void Initialize(Workshop data, User user)
    {
        m_workshop = data;
        m_user = user;
    }
    [SerializeField]
    private WorkshopConfig m_config;
    [SerializeField]
    private CashMachineConfig m_cashmachineConfig;
    [SerializeField]
    private CoefficientConfig m_coefficientConfig;

    private Workshop m_workshop;
    private IItem m_itemCoins;
    private User m_user;
    public WorkshopConfig Config => m_config;
    public CashMachineConfig CashMachineConfig => m_cashmachineConfig;
    public WorkshopData Data => m_workshop.WorkshopData;
    /// <summary>
    /// Each upgrade is at its max when its config has no level after the current one; the next level's entry
    /// holds its price and whether it is offered through a rewarded video.
    /// </summary>
    public bool IsMaxWorkshop => NextWorkshopLevel == null;
    public bool IsMaxCoefficient => NextCoefficientLevel == null;
    public bool IsMaxCashMachine => NextCashMachineLevel == null;
    public bool IsRewardVideoWorkshop => !IsMaxWorkshop && NextWorkshopLevel.m_adUpdate;
    public bool IsCanUpgradeWorkshop => !IsMaxWorkshop && Coins >= NextWorkshopLevel.m_price;
    public bool IsRewardedVideoCoefficient => !IsMaxCoefficient && NextCoefficientLevel.m_adUpdate;
    public bool IsCanUpgradeCoefficient => !IsMaxCoefficient && Coins >= NextCoefficientLevel.m_price;
    public bool IsRewardedVideoCashMachine => !IsMaxCashMachine && NextCashMachineLevel.m_adUpdate;
    public bool IsCanUpgradeCashMachine => !IsMaxCashMachine && Coins >= NextCashMachineLevel.m_upgradeCost;

    private WorkshopConfig.LevelItem NextWorkshopLevel => m_config.GetLevel(Data.Level.Value + 1);
    /// <summary>
    /// Coefficient levels are a plain list indexed by level. At level 2, a four-entry list gives
    /// next index 3, so the track is not max, while a three-entry list makes it max.
    /// </summary>
    private CoefficientConfig.LevelCoefficient NextCoefficientLevel =>
        Data.LevelCoefficient.Value + 1 < m_coefficientConfig.Levels.Count ? m_coefficientConfig.Levels[Data.LevelCoefficient.Value + 1] : null;
    /// <summary>
    /// A failed TryGetLevel yields null, which marks the cash machine as maxed.
    /// </summary>
    private CashMachineConfig.LevelItem NextCashMachineLevel =>
        m_cashmachineConfig.TryGetLevel(Data.CashMachine.Level + 1, out CashMachineConfig.LevelItem item) ? item : null;
    /// <summary>
    /// The coin item is fetched from the user once and cached. A missing item counts as 0 coins and
    /// is looked up again on the next read.
    /// </summary>
    private double Coins => (m_itemCoins ??= m_user.GetItem<CoinsCurrency>())?.Value ?? 0;
}
