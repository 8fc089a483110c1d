using UnityEngine;
using Zenject;

namespace Installers
{
    /// <summary>
    /// This asset appears in the editor's Create menu. It binds the serialized instruments
    /// controller for the bomb, its modules and the instrument gifts.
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
            instrumentsController.Init();
        }
    }
}
