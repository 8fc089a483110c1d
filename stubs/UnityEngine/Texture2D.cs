// UnityEngine.Texture2D and TextureFormat: working replacement of a texture's pixels in memory (nothing is uploaded or drawn).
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
