using Zenject;

namespace RaldeRa.Workshop
{
    /// <summary>
    /// Binds the workshop scene's dependencies into the Zenject container for that scene.
    /// </summary>
    public class WorkshopSceneInstaller:MonoInstaller
    {
        public override void InstallBindings() { }
    }
}
