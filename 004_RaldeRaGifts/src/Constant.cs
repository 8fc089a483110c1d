/*
 * Only constant strings and one helper. A value here works only while it matches the name that the
 * animator or its reading code expects, so renaming one breaks that match without a compile error.
 */
namespace RaldeRa.Gifts
{
    /// <summary>
    /// Names the gift window uses: ad placements, analytics parameters, the gift animators' parameters and
    /// their animation events.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// Appends an underscore to the launchpad, so "menu" gives "menu_" and a null launchpad
        /// gives "_".
        /// </summary>
        public static string GetPlacementPrefix(string launchpad)
        {
            return launchpad + "_";
        }

        public static class Params
        {
            public const string level = "level";
            public const string item = "item";
            public const string type = "type";
            public const string giftBoxCount = "gift_box_count";
            public const string chestClicked = "chest_clicked";
        }

        public static class AnimatorProperties
        {
            public const string IsMultiGift = "IsMultiGift";
            public const string IsOpenGift = "IsOpenGift";
            public const string FirstGift = "FirstGift";
        }

        /// <summary>
        /// Animation events call methods by these names, so each must equal the name of the method
        /// that receives it.
        /// </summary>
        public static class AnimatorEvents
        {
            public const string OnShowReward = "OnShowReward";
            public const string OnOpenComplete = "OnOpenComplete";
        }
    }
}
