using Modules.Rooms.Scripts.View;

namespace Modules.Rooms.Scripts.UI
{
    /// <summary>
    /// What the upgrade button does: upgrades the room shown.
    /// </summary>
    public static class UpgradeButtonAction
    {
        public static void Upgrade()
        {
            RoomsView.s_ActiveRoom.Upgrade(null);
        }
    }
}
