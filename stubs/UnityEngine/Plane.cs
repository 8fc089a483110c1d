// UnityEngine.Plane: plain stand-in; the code only declares a field of it.
namespace UnityEngine
{
	public struct Plane
	{
	}
}
