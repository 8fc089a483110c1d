using Zenject;

namespace Installers
{
	public class MetaInstaller : MonoInstaller
	{
	}
}
