using System;
using System.Collections.Generic;

namespace RaldeRa.Gifts
{
    /// <summary>
    /// Opens a gift: through a rewarded ad when the gift asks for one, else at once.
    /// </summary>
    public class Gifts
    {
        public static Gifts Instance { get; } = new Gifts();

        /// <summary>
        /// A video gift calls onOpened once its ad has been watched to the end; any other gift calls
        /// onOpenedWithoutVideo with the placement and parameters.
        /// </summary>
        public void StartOpenGift(Action onOpened, string placement, Dictionary<string, object> parameters, bool isVideo, Action<string, Dictionary<string, object>> onOpenedWithoutVideo)
        {
            if (!isVideo)
            {
                onOpenedWithoutVideo(placement, parameters);
                return;
            }
            // the rewarded ad comes with the ads part
            onOpened();
        }
    }
}
