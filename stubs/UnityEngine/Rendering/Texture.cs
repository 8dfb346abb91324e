// Stand-in for the Unity engine: Texture, Texture2D (real pixels, PNG through StbImageSharp/StbImageWriteSharp),
// RenderTexture (a pixel buffer nothing draws into), WebCamTexture and WebCamDevice (one generated camera).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, DefaultHDR = 9, ARGBFloat = 11 }
	public enum RenderTextureReadWrite { Default, Linear, sRGB }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		// Pixels, row 0 at the bottom as in Unity; Texture2D and RenderTexture keep theirs here.
		internal Color32[] px = new Color32[0];
		internal int w, h;
		public virtual int width { get => w; set => throw new Exception("not implemented"); }
		public virtual int height { get => h; set => throw new Exception("not implemented"); }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public float mipMapBias { get; set; }
		protected override Object CloneAsset() { var c = (Texture)base.CloneAsset(); c.px = (Color32[])px.Clone(); return c; }

		internal void Alloc(int width, int height) { w = width; h = height; px = new Color32[w * h]; }
		internal Color32 At(int x, int y)
		{
			if (px.Length == 0) return default;
			if (wrapMode == TextureWrapMode.Clamp) { x = Math.Clamp(x, 0, w - 1); y = Math.Clamp(y, 0, h - 1); }
			else { x = ((x % w) + w) % w; y = ((y % h) + h) % h; }
			return px[y * w + x];
		}
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Pixels are always kept as 32-bit colours, so formats such as RGB565 or Alpha8 lose no
		/// precision here, unlike in Unity.
		/// </summary>
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		/// <summary>
		/// The mipmap flag is ignored and a single level is kept; Unity builds a mip chain when it
		/// is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Alloc(width, height); this.format = format; }

		public Color GetPixel(int x, int y) => At(x, y);
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = color; }
		public Color[] GetPixels() => GetPixels(0, 0, w, h);
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > w || y + blockHeight > h) throw new ArgumentException("Texture rectangle is out of bounds");
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = px[(y + j) * w + x + i];
			return r;
		}
		public void SetPixels(Color[] colors) => SetPixels(0, 0, w, h, colors);
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
			if (x < 0 || y < 0 || x + blockWidth > w || y + blockHeight > h) throw new ArgumentException("Texture rectangle is out of bounds");
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) px[(y + j) * w + x + i] = colors[j * blockWidth + i];
		}
		/// <summary>
		/// Empty: there is no GPU copy to upload, and makeNoLongerReadable is ignored, so pixels
		/// stay readable, whereas Unity then frees the CPU copy and later reads fail.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int width, int height) { Alloc(width, height); return true; }
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { Alloc(width, height); this.format = format; return true; }

		// Copies from the active RenderTexture (or the never-drawn screen, which reads as cleared).
		public void ReadPixels(Rect source, int destX, int destY) => ReadPixels(source, destX, destY, true);
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			var rt = RenderTexture.active;
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++)
				{
					int sx = (int)source.x + i, sy = (int)source.y + j, dx = destX + i, dy = destY + j;
					if (dx < 0 || dy < 0 || dx >= w || dy >= h) continue;
					px[dy * w + dx] = rt != null && rt.px.Length > 0 && sx >= 0 && sy >= 0 && sx < rt.w && sy < rt.h ? rt.px[sy * rt.w + sx] : default;
				}
		}

		public byte[] EncodeToPNG()
		{
			using var ms = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(Bytes(), w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
			return ms.ToArray();
		}
		// Image rows top first, as files keep them.
		byte[] Bytes()
		{
			var b = new byte[w * h * 4];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					var c = px[(h - 1 - y) * w + x]; int o = (y * w + x) * 4;
					b[o] = c.r; b[o + 1] = c.g; b[o + 2] = c.b; b[o + 3] = c.a;
				}
			return b;
		}
		// PNG or JPG data replaces size and pixels; anything else leaves the texture as it was.
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult img;
			try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (img == null) return false;
			Alloc(img.Width, img.Height);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int o = (y * w + x) * 4;
					px[(h - 1 - y) * w + x] = new Color32(img.Data[o], img.Data[o + 1], img.Data[o + 2], img.Data[o + 3]);
				}
			format = TextureFormat.RGBA32;
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		static readonly List<RenderTexture> pool = new List<RenderTexture>();
		static RenderTexture m_active;
		public static RenderTexture active { get => m_active; set { m_active = value; value?.Create(); } }
		bool created;
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public int volumeDepth { get; set; }
		public override int width { get => w; set { w = value; created = false; } }
		public override int height { get => h; set { h = value; created = false; } }
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) { w = width; h = height; this.depth = depth; this.format = format; }
		// The buffer is made on first use, cleared; no camera ever draws into it.
		public bool Create() { if (!created) { Alloc(w, h); created = true; } return true; }
		public void Release() { px = new Color32[0]; created = false; }
		public bool IsCreated() => created;
		public static RenderTexture GetTemporary(int width, int height) => GetTemporary(width, height, 0, RenderTextureFormat.Default);
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			var rt = pool.Find(r => r.w == width && r.h == height && r.depth == depthBuffer && r.format == format);
			if (rt != null) { pool.Remove(rt); return rt; }
			rt = new RenderTexture(width, height, depthBuffer, format) { name = "TempBuffer" };
			rt.Create();
			return rt;
		}
		/// <summary>
		/// Released buffers stay pooled until the engine reset clears the pool; Unity frees
		/// temporaries left unused for a few frames.
		/// </summary>
		public static void ReleaseTemporary(RenderTexture temp) { if (temp != null && !pool.Contains(temp)) pool.Add(temp); }
		internal static void Clear() { m_active = null; pool.Clear(); }
	}

	public struct WebCamDevice
	{
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
		public override string ToString() => name;
	}

	public sealed class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "StandIn Camera", isFrontFacing = true } };
		int started;
		public string deviceName { get; set; } = "StandIn Camera";
		public int requestedWidth { get; set; }
		public int requestedHeight { get; set; }
		public float requestedFPS { get; set; }
		public bool isPlaying { get; private set; }
		public bool didUpdateThisFrame => isPlaying && Time.frameCount > started;
		public WebCamTexture() { }
		public WebCamTexture(string deviceName) { this.deviceName = deviceName; }
		public WebCamTexture(int requestedWidth, int requestedHeight, int requestedFPS) { this.requestedWidth = requestedWidth; this.requestedHeight = requestedHeight; this.requestedFPS = requestedFPS; }

		// Unity reports 16 x 16 until the camera runs; then the requested size (640 x 480 if none).
		public override int width { get => isPlaying || w > 16 ? w : 16; set { } }
		public override int height { get => isPlaying || h > 16 ? h : 16; set { } }
		public void Play()
		{
			if (deviceName != devices[0].name) { Debug.LogError("Couldn't find webcam device " + deviceName); return; }
			if (!isPlaying) { w = requestedWidth > 0 ? requestedWidth : 640; h = requestedHeight > 0 ? requestedHeight : 480; started = Time.frameCount; }
			isPlaying = true;
		}
		public void Pause() => isPlaying = false;
		public void Stop() { isPlaying = false; w = h = 0; }
		// Frames are a moving colour pattern: red across, green up, blue from the frame number.
		public Color GetPixel(int x, int y) => w == 0 ? Color.black : new Color((float)x / w, (float)y / h, (Time.frameCount % 64) / 63f, 1f);
		public Color[] GetPixels() => GetPixels(0, 0, width, height);
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
	}
}
