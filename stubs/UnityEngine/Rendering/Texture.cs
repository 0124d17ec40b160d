// Stand-in for the Unity engine: Texture, Texture2D (pixels in memory; PNG/JPG through StbImageSharp and StbImageWriteSharp), RenderTexture and Sprite.
using System.IO;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	public enum FilterMode { Bilinear = 1 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public float mipMapBias { get; set; }
	}

	public class Texture2D : Texture
	{
		Color32[] m_Pixels;
		int m_Width, m_Height;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		/// <summary>
		/// The mipChain argument is ignored and only one level of pixels is kept; Unity allocates a
		/// mipmap chain when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			format = textureFormat;
			Resize(width, height);
		}

		public TextureFormat format { get; private set; }
		public override int width { get { return m_Width; } set { } }
		public override int height { get { return m_Height; } set { } }

		void Resize(int w, int h)
		{
			m_Width = w; m_Height = h;
			m_Pixels = new Color32[w * h];
		}

		static Color ToColor(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		static Color32 ToColor32(Color c)
		{
			return new Color32((byte)Mathf.Round(Mathf.Clamp01(c.r) * 255f), (byte)Mathf.Round(Mathf.Clamp01(c.g) * 255f),
				(byte)Mathf.Round(Mathf.Clamp01(c.b) * 255f), (byte)Mathf.Round(Mathf.Clamp01(c.a) * 255f));
		}

		public Color GetPixel(int x, int y)
		{
			// Repeat wraps, Clamp clamps, as Unity samples outside the texture.
			if (wrapMode == TextureWrapMode.Repeat) { x = ((x % m_Width) + m_Width) % m_Width; y = ((y % m_Height) + m_Height) % m_Height; }
			else { x = Mathf.Clamp(x, 0, m_Width - 1); y = Mathf.Clamp(y, 0, m_Height - 1); }
			return ToColor(m_Pixels[y * m_Width + x]);
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = ToColor32(color);
		}

		public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * m_Width - 0.5f, fy = v * m_Height - 0.5f;
			int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
			float tx = fx - x0, ty = fy - y0;
			Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(a, b, ty);
		}

		/// <summary>
		/// The body is empty in this stub; Unity's Apply uploads the changed pixels to the GPU,
		/// while here pixels live only in memory and reads see changes at once.
		/// </summary>
		public void Apply() { }

		// Nothing is rendered, so a read from RenderTexture.active leaves the pixels as they are.
		public void ReadPixels(Rect source, int destX, int destY) { }

		// Replaces size and pixels with the decoded PNG or JPG; rows are stored bottom-up as in Unity.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			StbImageSharp.ImageResult img;
			try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch { return false; }
			if (img == null || img.Data == null) return false;
			Resize(img.Width, img.Height);
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					int i = ((m_Height - 1 - y) * m_Width + x) * 4;
					m_Pixels[y * m_Width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
				}
			format = TextureFormat.RGBA32;
			return true;
		}

		public byte[] EncodeToPNG()
		{
			var data = new byte[m_Width * m_Height * 4];
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = m_Pixels[y * m_Width + x];
					int i = ((m_Height - 1 - y) * m_Width + x) * 4;
					data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
				}
			using (var ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(data, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
				return ms.ToArray();
			}
		}
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is ignored here; in Unity it sets the bit count of the depth buffer.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

		public static RenderTexture active { get; set; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		// In pixels from the rect's bottom-left corner, as Unity reports it.
		public Vector2 pivot { get; private set; }

		// Local bounds in world units: the rect's size over pixelsPerUnit, centred away from the pivot.
		public Bounds bounds
		{
			get
			{
				float w = rect.width / pixelsPerUnit, h = rect.height / pixelsPerUnit;
				Vector3 center = new Vector3(w * 0.5f - pivot.x / pixelsPerUnit, h * 0.5f - pivot.y / pixelsPerUnit, 0f);
				return new Bounds(center, new Vector3(w, h, 0f));
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite
			{
				name = texture != null ? texture.name : "",
				texture = texture,
				rect = rect,
				pixelsPerUnit = pixelsPerUnit,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
			};
		}
	}
}
