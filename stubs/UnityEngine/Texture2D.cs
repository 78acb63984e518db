// A stand-in for the Unity engine: Texture2D.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	// Keeps its pixels for real (row 0 at the bottom, as in Unity) and encodes them to PNG.
	public class Texture2D : Texture
	{
		readonly int w;
		readonly int h;
		readonly bool alpha = true;
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// The mipmap argument is ignored in this stub, unlike Unity, which gives the texture a
		/// chain of mip levels when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			alpha = format != TextureFormat.RGB24;
			pixels = new Color[width * height];
		}

		public override int width
		{
			get { return w; }
		}

		public override int height
		{
			get { return h; }
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < w && y < h)
			{
				pixels[y * w + x] = color;
			}
		}

		// Uploads to the graphics card: there is none.
		public void Apply()
		{
		}

		// Nothing is rendered, so the active render target has nothing to read; the pixels stay as they are.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public byte[] EncodeToPNG()
		{
			int channels = alpha ? 4 : 3;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = h - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < w; x++)
					{
						Color c = pixels[y * w + x];
						z.WriteByte(Byte(c.r));
						z.WriteByte(Byte(c.g));
						z.WriteByte(Byte(c.b));
						if (alpha)
						{
							z.WriteByte(Byte(c.a));
						}
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, w);
			BigEndian(header, 4, h);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float v)
		{
			return (byte)System.Math.Round(Mathf.Clamp01(v) * 255f);
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			BigEndian(b, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				b[4 + i] = (byte)type[i];
			}
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			BigEndian(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}
}
