using System;
using System.Collections.Generic;
using UnityEngine;

namespace RaldeRa.Gifts
{
    /// <summary>
    /// Opens a gift: through a rewarded ad when the gift asks for one, else at once.
    /// </summary>
    public class Gifts
    {
        public static Gifts Instance { get; } = new Gifts();

        /// <summary>
        /// A video gift calls onOpened once its ad has been watched to the end, or onCantOpen when no ad
        /// can be shown; any other gift calls onOpenedWithoutVideo with the placement and parameters.
        /// </summary>
        public void StartOpenGift(Action onOpened, string placement, Dictionary<string, object> parameters, bool isVideo, Action<string, Dictionary<string, object>> onOpenedWithoutVideo, Action onCantOpen = null)
        {
            if (!isVideo)
            {
                onOpenedWithoutVideo(placement, parameters);
                return;
            }
            RaldetraAdsManager.Instance.ShowRewardedVideo(null, null, onOpened, error =>
            {
                Debug.Log($"Gift {placement}: no rewarded video ({error})");
                onCantOpen?.Invoke();
            }, placement);
        }
    }
}
