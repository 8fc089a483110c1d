/*
 * Loads the stored workshop record under one fixed key into the shared workshop. When the key is
 * absent, it first runs the create command, which saves a fresh record whose production starts
 * now. Either way it reports success only after the record is loaded.
 */
using Commands;
using Storage;
using Zenject;

public class LoadWorkshopCommand : AbstractCommand
{
    private const string Key = "Workshop";

    private readonly IStorage _storage;
    private readonly Workshop _workshop;
    private readonly CreateWorkshopCommand.Factory _createWorkshopFactory;

    public LoadWorkshopCommand(IStorage storage, Workshop workshop, CreateWorkshopCommand.Factory createWorkshopFactory)
    {
        _storage = storage;
        _workshop = workshop;
        _createWorkshopFactory = createWorkshopFactory;
    }

    public override void Execute()
    {
        // With a stored record, loading and completion both happen inside Execute.
        if (_storage.HasKey(Key))
        {
            LoadWorkshop();
            OnCompleted(true);
        }
        else
        {
            var command = _createWorkshopFactory.Create(Key);
            command.Completed += OnCreatedUserResult;
            command.Execute();
        }
    }

    private void OnCreatedUserResult(ICommand command, bool result)
    {
        // Unsubscribing first keeps a repeated completion from loading again.
        command.Completed -= OnCreatedUserResult;
        LoadWorkshop();
        OnCompleted(true);
    }

    private void LoadWorkshop()
    {
        _workshop.Persistence = _storage.Load<object>(Key);
    }

    public class Factory : PlaceholderFactory<LoadWorkshopCommand>
    {
    }
}
