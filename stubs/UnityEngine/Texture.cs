// UnityEngine textures (Texture, RenderTexture and their formats): plain stand-ins, nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class RenderTexture : Texture
	{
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
