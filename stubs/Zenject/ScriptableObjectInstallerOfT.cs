// Zenject's ScriptableObjectInstaller<TDerived>: small working replacement; an installer asset that the scene context runs like the plain one.
namespace Zenject
{
	public class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller where TDerived : ScriptableObjectInstaller<TDerived>
	{
	}
}
