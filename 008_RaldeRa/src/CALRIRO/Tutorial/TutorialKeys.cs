namespace CALRIRO.Tutorial
{
    /// <summary>
    /// Steps of the tutorial that the workshop reports.
    /// </summary>
    public enum TutorialKeys
    {
        WorkshopUpgradeMainLevel,
        WorkshopUpgradeCoefLevel,
        WorkshopUpgradeCashLevel
    }
}
