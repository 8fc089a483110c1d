/*
 * Binds IStorage to one shared Storage in the container.
 */
using Zenject;

namespace Storage
{
    public class StorageInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IStorage>().To<Storage>().AsSingle();
        }
    }
}
