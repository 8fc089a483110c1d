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


    public override void Execute()
    {
    }

    /// <summary>
    /// Zenject factory so the command is created with its dependencies injected.
    /// </summary>
    public class Factory : PlaceholderFactory<CreateWorkshopCommand>
    {
    }
}
