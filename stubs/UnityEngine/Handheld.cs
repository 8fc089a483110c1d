// UnityEngine.Handheld: plain stand-in; a vibration is only counted.
namespace UnityEngine
{
	public static class Handheld
	{
		public static int VibrationCount { get; private set; }

		public static void Vibrate() => VibrationCount++;
	}
}
