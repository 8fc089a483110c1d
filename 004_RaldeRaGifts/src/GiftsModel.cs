using System;

namespace RaldeRa.Gifts
{
    /// <summary>
    /// Serializable so Unity can store and load these settings as plain fields.
    /// </summary>
    [Serializable]
    public class PostLevelGifts
    {
        public int level_number;
        /// <summary>
        /// Nullable, so a missing count stays null instead of defaulting to zero.
        /// </summary>
        public int? max_gifts_count;
        public bool is_free;
    }

    [Serializable]
    public class ShowGiftParamsInRandomLevels
    {
        public int show_gift_after_levels_count;
        public int skip_gift_after_levels_count;
    }
}
