/*
 * Replaces the shared Rooms data with a new default RoomsData and saves it under the key given
 * through the factory.
 */
using CALRIRO.Model;
using Commands;
using Storage;

public class CreateRoomsCommand : AbstractCommand
{
    // Fields
    private readonly string _key;
    private readonly IStorage _storage;
    private readonly Rooms _rooms;

    public CreateRoomsCommand(string key, IStorage storage, Rooms rooms)
    {
        _key = key;
        _storage = storage;
        _rooms = rooms;
    }

    public override void Execute()
    {
        _rooms.RoomsData = new RoomsData();
        // The data is saved before completing, so a listener can load it straight back.
        _storage.Save(_key, _rooms.Persistence);
        OnCompleted(true);
    }

    public class Factory : Zenject.PlaceholderFactory<string, CreateRoomsCommand>
    {
    }
}
