/*
 * Registers a single shared User instance with the Zenject container.
 */
using Model.User;
using Zenject;

namespace Model
{
    public class ModelInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<User.User>().AsSingle();
        }
    }
}
