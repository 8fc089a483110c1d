/*
 * Keeps a persisted flag that gates the rating popup, and opens the Android popup from
 * NativeRateUSController only while that flag is set.
 */
using UnityEngine;
public static class RateUsManager
{
    public const string PlayerPrefsIsRateUsAvailable = "is_rate_us_available";


    public static bool IsRateUsAvailable
    {
        // Defaults to true, so the popup is available until something stores false.
        get => PlayerPrefsExtend.GetBool(PlayerPrefsIsRateUsAvailable, true);
        set => PlayerPrefsExtend.SetBool(PlayerPrefsIsRateUsAvailable, value);
    }

    /// <summary>
    /// Предлагает пользователю оценить приложение
    /// </summary>
    /// <param name="appId"></param>
    /// <param name="callback"></param>
    public static void ShowRateUsPopup(string appId, System.Action callback = null)
    {
        if (!IsRateUsAvailable) return;

        var androidRateUs = NativeRateUSController.InitAndroid(appId);
        androidRateUs.Show(appId, callback);
    }
}
