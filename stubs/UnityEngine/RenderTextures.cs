// Stand-in of the Unity engine API (not Unity): Texture, Texture2D (real pixel array), RenderTexture, Cubemap, Shader, Material (property dictionaries).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
	public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

	public class Texture : Object
	{
		internal int m_Width = 1, m_Height = 1;
		internal Color[] m_Pixels;
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }

		internal Color[] Pixels
		{
			get
			{
				if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height) m_Pixels = new Color[m_Width * m_Height];
				return m_Pixels;
			}
		}
	}

	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = Math.Max(1, width); m_Height = Math.Max(1, height);
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) Pixels[y * m_Width + x] = color;
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * m_Width - 0.5f, fy = v * m_Height - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color a = Color.Lerp(Wrap(x0, y0), Wrap(x0 + 1, y0), tx);
			Color b = Color.Lerp(Wrap(x0, y0 + 1), Wrap(x0 + 1, y0 + 1), tx);
			return Color.Lerp(a, b, ty);
		}
		Color Wrap(int x, int y)
		{
			x %= m_Width; if (x < 0) x += m_Width;
			y %= m_Height; if (y < 0) y += m_Height;
			return Pixels[y * m_Width + x];
		}

		public Color32[] GetPixels32()
		{
			Color[] p = Pixels;
			Color32[] r = new Color32[p.Length];
			for (int i = 0; i < p.Length; i++) r[i] = p[i];
			return r;
		}
		public void SetPixels32(Color32[] colors)
		{
			Color[] p = Pixels;
			for (int i = 0; i < p.Length && i < colors.Length; i++) p[i] = colors[i];
		}

		public void Apply() { }

		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture src = RenderTexture.active;
			if (src == null) return;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					if (sx >= 0 && sy >= 0 && sx < src.width && sy < src.height)
						SetPixel(destX + x, destY + y, src.Pixels[sy * src.width + sx]);
				}
		}

		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			int side = 1;
			foreach (Texture2D t in textures) side = Math.Max(side, t.width + padding);
			side = NextPow2(side);
			int[] px = new int[textures.Length], py = new int[textures.Length];
			int height;
			while (true)
			{
				int x = 0, y = 0, row = 0;
				for (int i = 0; i < textures.Length; i++)
				{
					Texture2D t = textures[i];
					if (x > 0 && x + t.width > side) { x = 0; y += row + padding; row = 0; }
					px[i] = x; py[i] = y;
					x += t.width + padding; row = Math.Max(row, t.height);
				}
				height = NextPow2(y + row);
				if (height <= side || side >= 4096) break;
				side *= 2;
			}
			m_Width = side; m_Height = height; m_Pixels = null;
			Rect[] rects = new Rect[textures.Length];
			for (int i = 0; i < textures.Length; i++)
			{
				Texture2D t = textures[i];
				for (int y = 0; y < t.height; y++)
					for (int x = 0; x < t.width; x++)
						SetPixel(px[i] + x, py[i] + y, t.Pixels[y * t.width + x]);
				rects[i] = new Rect((float)px[i] / side, (float)py[i] / height, (float)t.width / side, (float)t.height / height);
			}
			return rects;
		}
		static int NextPow2(int v) { int p = 1; while (p < v) p *= 2; return p; }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = m_Height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < m_Width; x++)
					{
						Color32 c = Pixels[y * m_Width + x];
						z.WriteByte(c.r); z.WriteByte(c.g); z.WriteByte(c.b); z.WriteByte(c.a);
					}
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] ihdr = new byte[13];
			BE(ihdr, 0, m_Width); BE(ihdr, 4, m_Height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BE(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head);
			s.Write(data);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] c = new byte[4];
			BE(c, 0, (int)~crc);
			s.Write(c);
		}
	}

	public class Cubemap : Texture { }

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTextureFormat format;
		internal RenderTexture() { }
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			m_Width = Math.Max(1, width); m_Height = Math.Max(1, height); this.format = format;
		}
		public void Release() { }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static int globalMaximumLOD = int.MaxValue;
		internal Shader() { }
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || s == null) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Shader m_Shader;
		public int renderQueue = 2000;
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		internal Material() { }
		public Material(Shader shader) { m_Shader = shader; }
		public Material(Material source)
		{
			name = source.name; m_Shader = source.m_Shader; renderQueue = source.renderQueue;
			foreach (var kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
			foreach (var kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
			foreach (var kv in source.m_Vectors) m_Vectors[kv.Key] = kv.Value;
			foreach (var kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
			foreach (var kv in source.m_Offsets) m_Offsets[kv.Key] = kv.Value;
			foreach (var kv in source.m_Scales) m_Scales[kv.Key] = kv.Value;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex" || m_Colors.ContainsKey(propertyName) || m_Floats.ContainsKey(propertyName)
				|| m_Vectors.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
		}
		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public void SetVector(string propertyName, Vector4 vector) { m_Vectors[propertyName] = vector; }
		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return m_Textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
		Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Scales[propertyName] = scale; }
		Vector2 GetTextureScale(string propertyName) { Vector2 v; return m_Scales.TryGetValue(propertyName, out v) ? v : Vector2.one; }
		public bool SetPass(int pass) { return pass == 0; }
	}
}
