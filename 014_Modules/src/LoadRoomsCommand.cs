using Commands;
using Storage;

public class LoadRoomsCommand : AbstractCommand
{
    // Fields
    private const string Key = "Rooms";
    private readonly IStorage _storage; // 0x10
    private readonly Rooms _rooms; // 0x14
    /// <summary>
    /// Used only when storage holds no rooms, so a first session still gets data.
    /// </summary>
    private readonly CreateRoomsCommand.Factory _createWorkshopFactory; // 0x18

    public override void Execute() { }

    private void OnCreatedUserResult(ICommand command, bool result) { }

    private void LoadWorkshop() { }

    private void OnWorkshopLoaded(bool result) { }
}
