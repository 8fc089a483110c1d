using Storage;

namespace CALRIRO.Commands {
    public class SaveRoomsCommand : global::Commands.AbstractCommand
    {
        // Fields
        private const string Key = "Rooms";
        private readonly IStorage _storage; // 0x10
        /// <summary>
        /// Saves whatever this shared instance holds when the command runs.
        /// </summary>
        private readonly Rooms _rooms; // 0x14

        public SaveRoomsCommand(IStorage storage, Rooms rooms)
        {
            _storage = storage;
            _rooms = rooms;
        }

        public override void Execute()
        {
            _storage.Save(Key, _rooms.Persistence);
            OnCompleted(true);
        }

        public class Factory : Zenject.PlaceholderFactory<SaveRoomsCommand>
        {
        }
    }
}
