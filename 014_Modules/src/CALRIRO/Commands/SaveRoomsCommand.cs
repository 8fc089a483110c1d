/*
 * Writes the shared Rooms data to storage under the "Rooms" key, the same key LoadRoomsCommand
 * reads back.
 */
using Storage;

namespace CALRIRO.Commands {
    public class SaveRoomsCommand : global::Commands.AbstractCommand
    {
        // Fields
        private const string Key = "Rooms";
        private readonly IStorage _storage;
        private readonly Rooms _rooms;

        public SaveRoomsCommand(IStorage storage, Rooms rooms)
        {
            _storage = storage;
            _rooms = rooms;
        }

        public override void Execute()
        {
            // Completion is always reported as true, since nothing from Save is checked.
            _storage.Save(Key, _rooms.Persistence);
            OnCompleted(true);
        }

        public class Factory : Zenject.PlaceholderFactory<SaveRoomsCommand>
        {
        }
    }
}
