using UnityEngine;
using Zenject;

namespace Installers
{
    /// <summary>
    /// This asset appears in the editor's Create menu. The referenced controller is serialized, but
    /// no bindings are installed.
    /// </summary>
    [CreateAssetMenu(fileName = nameof(BombGameInstaller),
        menuName = "Installers/" + nameof(BombGameInstaller))]
    public class BombGameInstaller : ScriptableObjectInstaller<BombGameInstaller>
    {
        [SerializeField]
        private InstrumentsController instrumentsController;
        
        
        public override void InstallBindings()
        {

        }
    }
}
