// UnityEngine.SystemInfo: plain stand-in for the device's facts; the host sets them.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static bool graphicsMultiThreaded { get; set; }
	}
}
