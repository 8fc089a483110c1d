using System;
using UnityEngine;

/// <summary>
/// Shows the interstitial ads between levels through the ad manager, which keeps them apart as the
/// ads config says, and tells when one is on screen and when it closes.
/// </summary>
public static class InterstitialController
{
    public static bool AdIsShowing { get; private set; }

    public static string InterstitialPlacement;

    /// <summary>Raised, once, when the ad on screen closes.</summary>
    public static event Action OnAdClosed;

    /// <summary>Raised when an ad should show by itself; its handler gets the placement.</summary>
    public static event Action<string> OnAutoShow;

    public static int ShownCount { get; private set; }

    public static void Show(string placement)
    {
        InterstitialPlacement = placement;
        AdIsShowing = true;
        if (AdManager.Instance.ShowInterstitial(Closed, error => Closed(), placement))
            ShownCount++;
        else
            AdIsShowing = false;
    }

    private static void Closed()
    {
        AdIsShowing = false;
        Action closed = OnAdClosed;
        OnAdClosed = null;
        closed?.Invoke();
    }
}
