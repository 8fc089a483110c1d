using UnityEngine;

public static class Haptic
{
    public static AndroidJavaClass  unityPlayer;
    public static AndroidJavaObject currentActivity;
    public static AndroidJavaObject vibrator;

    private const string vibrateMethodName = "vibrate";
    private const string cancelMethodName  = "cancel";

    public static void Vibrate()
    {
        if (isAndroid())
            vibrator.Call(vibrateMethodName, 500L);
        else
            Handheld.Vibrate();
    }

    public static void Vibrate(long milliseconds)
    {
        if (isAndroid())
            vibrator.Call(vibrateMethodName, milliseconds);
        else
            Handheld.Vibrate();
    }

    public static void Vibrate(long[] pattern, int repeat)
    {
        if (isAndroid())
            vibrator.Call(vibrateMethodName, pattern, repeat);
        else
            Handheld.Vibrate();
    }

    public static bool HasVibrator()
    {
        return isAndroid();
    }

    public static void Cancel()
    {
        if (isAndroid())
            vibrator.Call(cancelMethodName);
    }

    private static bool isAndroid()
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        return true;
        #else
        return false;
        #endif
    }

    static Haptic()
    {
        if (!isAndroid())
            return;

        unityPlayer     = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        vibrator        = currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");
    }
}
