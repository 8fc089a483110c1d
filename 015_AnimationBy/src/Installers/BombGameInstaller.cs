using UnityEngine;
using Zenject;

namespace Installers
{
    /// <summary>
    /// This asset appears in the editor's Create menu. It binds, for the bomb, its modules and the
    /// instrument gifts: the serialized instruments controller, the main camera, the feedback view
    /// and the level goal.
    /// </summary>
    [CreateAssetMenu(fileName = nameof(BombGameInstaller),
        menuName = "Installers/" + nameof(BombGameInstaller))]
    public class BombGameInstaller : ScriptableObjectInstaller<BombGameInstaller>
    {
        [SerializeField]
        private InstrumentsController instrumentsController;
        
        
        public override void InstallBindings()
        {
            Container.BindInstance(instrumentsController);
            Container.Bind<Camera>().FromInstance(Camera.main);
            Container.Bind<FeedbackView>().FromComponentInHierarchy().AsSingle();
            Container.Bind<LevelGoalUI>().FromComponentInHierarchy().AsSingle();
            instrumentsController.Init();
        }
    }
}
