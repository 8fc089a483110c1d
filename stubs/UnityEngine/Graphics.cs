// UnityEngine.Graphics and QualitySettings: plain stand-ins; a blit only counts, nothing is drawn.
namespace UnityEngine
{
	public static class Graphics
	{
		public static int BlitCount { get; private set; }

		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) => BlitCount++;
	}

	public static class QualitySettings
	{
		public static ColorSpace activeColorSpace { get; set; } = ColorSpace.Linear;
	}
}
