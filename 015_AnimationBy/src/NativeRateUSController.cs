using UnityEngine;

/// <summary>
/// Holds the rate-us settings of each platform and the Android rate-us popup of the scene.
/// </summary>
public class NativeRateUSController : MonoBehaviour
{
    public enum RatingType
    {
        Android,
        IOS
    }

    public static NativeRateUSController Instance { get; private set; }

    [SerializeField]
    private AndroidRateUsUI m_androidRateUsUI;

    /// <summary>
    /// Indexed by RatingType; a platform without settings holds null.
    /// </summary>
    [SerializeField]
    private NativeRateUS[] m_nativeRateUSInstances;

    public NativeRateUS[] NativeRateUSInstances => m_nativeRateUSInstances;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The Android popup that rates the app at the given store link.
    /// </summary>
    public static AndroidRateUsUI InitAndroid(string appId)
    {
        Instance.m_nativeRateUSInstances[(int)RatingType.Android]?.SetAppLink(appId);
        return Instance.m_androidRateUsUI;
    }
}
