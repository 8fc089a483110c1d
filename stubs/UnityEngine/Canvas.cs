// UnityEngine.Canvas: plain stand-in; the root of UI elements, nothing is drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}
}
