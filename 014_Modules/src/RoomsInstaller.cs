/*
 * Registers Rooms as one shared instance, so the load, create and save commands work on the same
 * data. It also registers factories for the four rooms commands.
 */
using System.Collections.Generic;
using CALRIRO.Commands;
using Zenject;

public class RoomsInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.Bind<Rooms>().AsSingle();
        Container.BindFactory<List<SceneLoadingSettings>, InitRoomsCommand, InitRoomsCommand.Factory>();
        Container.BindFactory<LoadRoomsCommand, LoadRoomsCommand.Factory>();
        Container.BindFactory<string, CreateRoomsCommand, CreateRoomsCommand.Factory>();
        Container.BindFactory<SaveRoomsCommand, SaveRoomsCommand.Factory>();
    }
}
