using Modules.Workshop.Scripts.Views;
using Zenject;

namespace RaldeRa.Workshop
{
    /// <summary>
    /// Binds the workshop scene's dependencies into the Zenject container for that scene.
    /// </summary>
    public class WorkshopSceneInstaller:MonoInstaller
    {
        /// <summary>
        /// The scene's profit view, and the passive-income blocker among the loaded scenes' objects (none while
        /// no such object is loaded).
        /// </summary>
        public override void InstallBindings()
        {
            Container.Bind<CashProfitView>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UpgradeWorkshop>().FromComponentInHierarchy().AsSingle();
            Container.Bind<CashMachineCalculation.IPassiveIncomeBlocker>().FromComponentInHierarchy();
        }
    }
}
