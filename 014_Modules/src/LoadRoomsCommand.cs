/*
 * Fills the shared Rooms from the "Rooms" storage key. When the key is absent, it first creates
 * and saves a new default entry. It completes with true only if a RoomsData was loaded.
 */
using Commands;
using Storage;

public class LoadRoomsCommand : AbstractCommand
{
    // Fields
    private const string Key = "Rooms";
    private readonly IStorage _storage;
    private readonly Rooms _rooms;
    private readonly CreateRoomsCommand.Factory _createRoomsFactory;

    public LoadRoomsCommand(IStorage storage, Rooms rooms, CreateRoomsCommand.Factory createRoomsFactory)
    {
        _storage = storage;
        _rooms = rooms;
        _createRoomsFactory = createRoomsFactory;
    }

    public override void Execute()
    {
        if (_storage.HasKey(Key))
        {
            LoadRooms();
        }
        else
        {
            var command = _createRoomsFactory.Create(Key);
            command.Completed += OnRoomsCreated;
            command.Execute();
        }
    }

    private void OnRoomsCreated(ICommand command, bool result)
    {
        // The create command's own result is ignored, and success is judged by the reload instead.
        command.Completed -= OnRoomsCreated;
        // Reads back what the create command saved.
        LoadRooms();
    }

    private void LoadRooms()
    {
        // The Persistence setter casts with as, so a stored value that is not a RoomsData leaves
        // RoomsData null, and the command then completes with false.
        _rooms.Persistence = _storage.Load<object>(Key);
        OnRoomsLoaded(_rooms.RoomsData != null);
    }

    private void OnRoomsLoaded(bool result)
    {
        OnCompleted(result);
    }

    public class Factory : Zenject.PlaceholderFactory<LoadRoomsCommand>
    {
    }
}
