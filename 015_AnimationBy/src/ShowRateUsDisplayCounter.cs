using UnityEngine;

/// <summary>Counts the menu's displays, after which the rate-us popup may show.</summary>
public static class ShowRateUsDisplayCounter
{
    private const string Key = "RateUsMenuDisplays";

    public static int Displays => PlayerPrefs.GetInt(Key, 0);

    public static void ShowDisplayMenu() => PlayerPrefs.SetInt(Key, Displays + 1);
}
