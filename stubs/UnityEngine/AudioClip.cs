// UnityEngine.AudioClip: plain stand-in, a named blank clip.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
