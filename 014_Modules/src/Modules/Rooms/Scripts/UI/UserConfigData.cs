using UniRx;

namespace Modules.Rooms.Scripts.UI
{
    /// <summary>
    /// The room shown and how many times it has been upgraded, as the rooms view last set them.
    /// </summary>
    public static class UserConfigData
    {
        public static IntReactiveProperty CurrentRoomIndex { get; } = new IntReactiveProperty();

        public static IntReactiveProperty CurrentUpgradesCounter { get; } = new IntReactiveProperty();
    }
}
