namespace Modules.Rooms.Scripts.Accessories
{
    /// <summary>
    /// Something inside a room's item point that starts and stops with its room.
    /// </summary>
    public interface IRoomItemContent
    {
        void Initialize();

        void Deinitialize();
    }
}
