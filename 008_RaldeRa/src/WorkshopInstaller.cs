using MF.Root.Services.Zenject;
using MF.Utils.Statistics;
using Modules.AudioManager;
using UniRx;
using Zenject;

/// <summary>
/// Zenject installer holding the workshop module's bindings.
/// </summary>
public class WorkshopInstaller : MonoInstaller
{

    public override void InstallBindings()
    {
    }
}
