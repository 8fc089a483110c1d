// UnityEngine.Graphics and QualitySettings: plain stand-ins; a blit draws nothing.
namespace UnityEngine
{
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }

		public static void Blit(Texture source, RenderTexture dest) { }
	}

	public static class QualitySettings
	{
		public static ColorSpace activeColorSpace { get; set; } = ColorSpace.Linear;
	}
}
