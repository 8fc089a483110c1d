/// <summary>Whether the game shows ads at all: an ad manager runs and ads are not skipped.</summary>
public static class ShowAdsController
{
    public static bool CanShowAd => AdManager.Instance != null && !AdManager.IsSkipAd;
}
