using zinstaIOC.viewmodel;
using Zenject;

/// <summary>
/// Installer for the collection screen's UI bindings.
/// </summary>
public class AlbumUiInstaller : MonoInstaller
{
    public override void InstallBindings() { }
}
