using Commands;
using Zenject;

/// <summary>
/// Builds a fresh workshop and stores it under the given key.
/// </summary>
public class CreateWorkshopCommand : AbstractCommand
{
    private readonly string _key;
    private readonly Storage.IStorage _storage;
    private readonly Workshop _workshop;

    public CreateWorkshopCommand(string key, Storage.IStorage storage, Workshop workshop)
    {
        _key = key;
        _storage = storage;
        _workshop = workshop;
    }

    /// <summary>
    /// The new workshop starts producing income now.
    /// </summary>
    public override void Execute()
    {
        _workshop.WorkshopData = new CALRIRO.Model.WorkshopData { StartProduceTime = System.DateTime.Now };
        _storage.Save(_key, _workshop.Persistence);
        OnCompleted(true);
    }

    /// <summary>
    /// Zenject factory so the command is created with its dependencies injected; it takes the storage key.
    /// </summary>
    public class Factory : PlaceholderFactory<string, CreateWorkshopCommand>
    {
    }
}
