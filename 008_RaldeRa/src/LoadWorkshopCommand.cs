using Commands;
using Storage;
using Zenject;

/// <summary>
/// Reads workshop data from storage under the key below.
/// </summary>
public class LoadWorkshopCommand : AbstractCommand
{
    /// <summary>
    /// Storage key shared with the create command; changing it orphans saved workshops.
    /// </summary>
    private const string Key = "Workshop";

    private readonly IStorage _storage;
    private readonly Workshop _workshop;
    private readonly CreateWorkshopCommand.Factory _createWorkshopFactory;


    public override void Execute()
    {
    }

    /// <summary>
    /// Callback for the create command's result.
    /// </summary>
    private void OnCreatedUserResult(ICommand command, bool result)
    {
    }

    private void LoadWorkshop()
    {
    }

    public class Factory : PlaceholderFactory<LoadWorkshopCommand>
    {
    }
}
