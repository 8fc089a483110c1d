using Zenject;

public class LoadingRooms : Loading
{
    // Fields
    private InitRoomsCommand.Factory _initWorkshopCommandFactory; // 0x18

    /// <summary>
    /// Zenject calls this after construction, so the factory is unset until injection runs.
    /// </summary>
    [Inject]
    private void Initialize(InitRoomsCommand.Factory commandFactory)
    {
        _initWorkshopCommandFactory = commandFactory;
    }

    protected override void Run()
    {
        var command = _initWorkshopCommandFactory.Create(m_scenes);

        Execute(command);
    }
}
