using MetaAlbum.Commands;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

/// <summary>
/// Scene-level installer; binds the album's command factories.
/// </summary>
public class AlbumInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.BindFactory<List<SceneLoadingSettings>, InitAlbumCommand, InitAlbumCommand.Factory>();
        Container.BindFactory<string, EquipItemAlbumCommand, EquipItemAlbumCommand.Factory>();
    }
}
