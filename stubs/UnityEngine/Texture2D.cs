// UnityEngine.Texture2D and TextureFormat: working replacement of a texture's pixels in memory and their PNG encoding (nothing is uploaded or drawn, so pixels read from a render target are clear).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private Color[] m_pixels;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			m_pixels = new Color[width * height];
		}

		public Color[] GetPixels() => (Color[])m_pixels.Clone();

		public void SetPixels(Color[] colors) => m_pixels = (Color[])colors.Clone();

		/// <summary>The block's pixels, row by row from its bottom left; the block must lie inside the texture.</summary>
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
				for (int column = 0; column < blockWidth; column++)
					block[row * blockWidth + column] = m_pixels[Index(x + column, y + row)];
			return block;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int row = 0; row < blockHeight; row++)
				for (int column = 0; column < blockWidth; column++)
					m_pixels[Index(x + column, y + row)] = colors[row * blockWidth + column];
		}

		public void Apply()
		{
		}

		/// <summary>Reads the block of the active render target into the texture; nothing is drawn there, so the pixels read are clear.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture target = RenderTexture.active;
			if (target == null || source.x < 0 || source.y < 0 || source.x + source.width > target.width || source.y + source.height > target.height)
				throw new System.ArgumentException("Reading pixels out of bounds of the current active render texture");
			int blockWidth = (int)source.width, blockHeight = (int)source.height;
			SetPixels(destX, destY, blockWidth, blockHeight, new Color[blockWidth * blockHeight]);
		}

		/// <summary>The pixels as a PNG file (8-bit RGBA, the top row first), encoded by StbImageWriteSharp.</summary>
		public byte[] EncodeToPNG()
		{
			var rgba = new byte[width * height * 4];
			int i = 0;
			for (int y = height - 1; y >= 0; y--)
				for (int x = 0; x < width; x++)
				{
					Color c = m_pixels[Index(x, y)];
					foreach (float channel in new[] { c.r, c.g, c.b, c.a })
						rgba[i++] = (byte)Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f);
				}
			var png = new System.IO.MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}

		private int Index(int x, int y)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
				throw new System.ArgumentException($"Texture rectangle is out of bounds ({x}, {y})");
			return y * width + x;
		}
	}

	public enum TextureFormat
	{
		ARGB32 = 5
	}
}
