namespace Modules.Rooms.Scripts.UI
{
    /// <summary>
    /// App-wide settings; the debug menu's free upgrades are off unless a debug build sets them.
    /// </summary>
    public static class AppData
    {
        public static class User
        {
            public static readonly DebugMenu DebugMenuConfig = new DebugMenu();
        }

        public class DebugMenu
        {
            /// <summary>
            /// Rooms with an index below this upgrade for free.
            /// </summary>
            public int FreeUpgradeCoins;
        }
    }
}
