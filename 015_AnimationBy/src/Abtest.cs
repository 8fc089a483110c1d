namespace Model.Abtest
{
    /// <summary>
    /// The player's A/B test groups: whether levels are played skinned (off unless the test puts the player in).
    /// </summary>
    public static class Abtest
    {
        public static bool IsLevelSkinned { get; set; }
    }
}
