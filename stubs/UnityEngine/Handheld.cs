// UnityEngine.Handheld: plain stand-in; a vibration does nothing.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}
}
