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

		/// <summary>The pixels as a PNG file: 8-bit RGBA, the top row first.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new System.IO.MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = m_pixels[Index(x, y)];
					foreach (float channel in new[] { c.r, c.g, c.b, c.a })
						raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f));
				}
			}
			var data = new System.IO.MemoryStream();
			using (var zlib = new System.IO.Compression.ZLibStream(data, System.IO.Compression.CompressionLevel.Optimal, true))
				raw.WriteTo(zlib);

			var png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(new System.Span<byte>(header, 4, 4), height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", data.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteChunk(System.IO.Stream png, string type, byte[] data)
		{
			var chunk = new byte[data.Length + 4];
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, chunk, 0);
			data.CopyTo(chunk, 4);
			var number = new byte[4];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(chunk);
			System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(number, Crc32(chunk));
			png.Write(number);
		}

		private static uint Crc32(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int bit = 0; bit < 8; bit++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return ~crc;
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
