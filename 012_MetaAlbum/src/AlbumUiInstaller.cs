using Zenject;

/// <summary>
/// Installer for the collection screen's UI bindings: the equip signal that the screen and the album view follow.
/// </summary>
public class AlbumUiInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.DeclareSignal<EquipItemSignal>();
    }
}
