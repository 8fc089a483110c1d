// UnityEngine.Sprite: plain stand-in; a blank image asset.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
