namespace RaldeRa
{
    /// <summary>
    /// Menu paths of the project's asset menus.
    /// </summary>
    public static class ConstAsset
    {
        public const string REWARD_CONFIG = "RaldeRa/Rewards";
    }
}
