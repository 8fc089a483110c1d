/*
 * A loading step whose Run passes its inherited scene list to a new InitRoomsCommand and executes
 * it through the base class.
 */
using Zenject;

public class LoadingRooms : Loading
{
    // Fields
    private InitRoomsCommand.Factory _initRoomsCommandFactory;

    [Inject]
    private void Initialize(InitRoomsCommand.Factory commandFactory)
    {
        _initRoomsCommandFactory = commandFactory;
    }

    protected override void Run()
    {
        var command = _initRoomsCommandFactory.Create(m_scenes);

        Execute(command);
    }
}
