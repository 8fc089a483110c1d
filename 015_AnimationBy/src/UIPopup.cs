using System;

/// <summary>The popups' events: a bonus level's tool claimed through an ad.</summary>
public static class UIPopup
{
    public static event Action<BonusLevelsController.BonusLevelProgress> OnClaimToolByAdClicked;

}
