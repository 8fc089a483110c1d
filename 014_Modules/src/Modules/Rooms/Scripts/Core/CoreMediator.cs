using Modules.Rooms.Scripts.View;

namespace Model.CoreScope
{
    /// <summary>
    /// Reaches the scene views that scripts outside them use.
    /// </summary>
    public static class CoreMediator
    {
        public static RoomsView RoomsView { get; set; }
    }
}
