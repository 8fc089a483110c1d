/*
 * Constant event names with no logic. Callers reach them through the lower-case nested class, as
 * AnalyticsData.events.giftClaimShow.
 */
namespace Ext.Noop
{
    /// <summary>
    /// The analytics events' names.
    /// </summary>
    public static class AnalyticsData
    {
        public static class events
        {
            public const string giftClaimShow = "gift_claim_show";
            public const string giftClaimClick = "gift_claim_click";
            public const string giftClaimEnd = "gift_claim_end";
            public const string invasionGiftClosed = "invasion_gift_closed";
        }
    }
}
