/*
 * Loading step that runs the workshop start-up command with its own scene list: workshop data
 * first, then those scenes.
 */
using Commands;
using CALRIRO.Model;
using Zenject;

public class LoadingWorkshop : Loading
{
    private InitWorkshopCommand.Factory _initWorkshopCommandFactory;


    [Inject]
    private void Initialize(InitWorkshopCommand.Factory commandFactory)
    {
        _initWorkshopCommandFactory = commandFactory;
    }

    protected override void Run()
    {
        var command = _initWorkshopCommandFactory.Create(m_scenes);
        Execute(command);
    }
}
