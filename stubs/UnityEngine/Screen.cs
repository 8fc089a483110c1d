// UnityEngine.Screen: plain stand-in; the host sets the screen's size (a 1080x1920 portrait phone by default).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1080;

		public static int height { get; set; } = 1920;
	}
}
