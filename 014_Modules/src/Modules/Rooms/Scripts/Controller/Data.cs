using Modules.Rooms.Scripts.View;

namespace Modules.DriftingRooms.Rooms.Scripts.Controller
{
    /// <summary>
    /// The game's shared scene state. A stage loader is set only while a stage is being built, and
    /// then it is told of each room step done instead of the room paying and saving itself.
    /// </summary>
    public class Data
    {
        public static readonly Data instance = new Data();

        public SceneControllerData SceneController { get; } = new SceneControllerData();

        public class SceneControllerData
        {
            public IStageLoader StartStageLoader { get; set; }
        }

        public interface IStageLoader
        {
            void OnStageCompletedItem(RoomItemPoint.ActionType action, RoomItemPoint itemPoint = null);
        }
    }
}
