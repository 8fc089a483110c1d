/*
 * Starts the iOS-rating entry of NativeRateUSController's instances when that entry is not null.
 */
using UnityEngine;

public class ShowIosRateUs : MonoBehaviour
{
    
    public void Show()
    {
        var nativeRateUs = NativeRateUSController.Instance.NativeRateUSInstances[(int)NativeRateUSController.RatingType.IOS];
        if (nativeRateUs != null)
        {
            nativeRateUs.InitRateUS();
        }
    }
}
