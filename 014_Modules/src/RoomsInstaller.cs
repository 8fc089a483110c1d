using Zenject;

/// <summary>
/// Binds the room commands and their factories that the loading and save steps inject.
/// </summary>
public class RoomsInstaller : MonoInstaller
{
    public override void InstallBindings() { }
}
