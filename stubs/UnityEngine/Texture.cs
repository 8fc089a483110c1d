// UnityEngine textures (Texture, RenderTexture with the active one, and their formats): plain stand-ins, nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		/// <summary>
		/// Ignores depthBuffer and always builds a new texture; Unity reuses pooled ones, and
		/// ReleaseTemporary here gives nothing back.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture { width = width, height = height };

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}
	}

	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum RenderTextureFormat
	{
		ARGB32,
		Depth,
		Default = 7
	}

	public enum RenderTextureReadWrite
	{
		Default,
		Linear,
		sRGB
	}

	public enum CubemapFace
	{
		Unknown = -1,
		PositiveX,
		NegativeX,
		PositiveY,
		NegativeY,
		PositiveZ,
		NegativeZ
	}

	public enum ColorSpace
	{
		Uninitialized = -1,
		Gamma,
		Linear
	}
}
