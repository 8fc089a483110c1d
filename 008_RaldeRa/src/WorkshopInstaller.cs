/*
 * Registers one shared workshop instance, the signal for a main workshop upgrade, and factories
 * for the workshop save, create, load and start-up commands, with their creation arguments.
 */
using System.Collections.Generic;
using CALRIRO.Commands;
using UniRx;
using Zenject;

public class WorkshopInstaller : MonoInstaller
{

    public override void InstallBindings()
    {
        Container.Bind<Workshop>().AsSingle();
        Container.DeclareSignal<MainWorkshopUpgradedSignal>();
        Container.BindFactory<SaveWorkshopCommand, SaveWorkshopCommand.Factory>();
        Container.BindFactory<string, CreateWorkshopCommand, CreateWorkshopCommand.Factory>();
        Container.BindFactory<LoadWorkshopCommand, LoadWorkshopCommand.Factory>();
        Container.BindFactory<List<SceneLoadingSettings>, InitWorkshopCommand, InitWorkshopCommand.Factory>();
    }
}
