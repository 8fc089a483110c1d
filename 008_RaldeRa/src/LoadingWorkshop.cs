using Commands;
using CALRIRO.Model;
using MF.Utils.Managers.Scenes.Scripts;
using MF.Utils.Managers.Scenes.Scripts.Configs;
using MF.Utils.Scenes.Scripts.Controllers;
using Zenject;

/// <summary>
/// Loading step that runs the workshop start-up command.
/// </summary>
public class LoadingWorkshop : Loading
{
    private InitWorkshopCommand.Factory _initWorkshopCommandFactory;


    [Inject]
    private void Initialize(InitWorkshopCommand.Factory commandFactory)
    {
    }

    /// <summary>
    /// Entry point called by the base loading flow.
    /// </summary>
    protected override void Run()
    {
    }
}
