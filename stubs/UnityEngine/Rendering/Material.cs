// Stand-in for the Unity engine: Material (named properties kept by id) and Shader (one per name).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		Shader() { }
		/// <summary>
		/// Any name gives a shader, made on first use and shared after; Unity returns null for a
		/// name it has no shader for.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
			return id;
		}
		internal static void Clear() => shaders.Clear();
	}

	public class Material : Object
	{
		static readonly int Color_ = Shader.PropertyToID("_Color"), MainTex = Shader.PropertyToID("_MainTex");
		// Values by property id: Color, float, Texture; texture offset/scale under their own keys.
		Dictionary<int, object> props = new Dictionary<int, object>();
		Dictionary<int, (Vector2 off, Vector2 scale)> st = new Dictionary<int, (Vector2, Vector2)>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;

		internal Material() : this(Shader.Find("Diffuse")) { }
		public Material(Shader shader) { this.shader = shader; props[Color_] = Color.white; props[MainTex] = null; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name; renderQueue = source.renderQueue;
			props = new Dictionary<int, object>(source.props); st = new Dictionary<int, (Vector2, Vector2)>(source.st);
		}
		/// <summary>
		/// The string is used as a shader name; Unity's obsolete constructor of this form took
		/// shader source text.
		/// </summary>
		public Material(string contents) : this(Shader.Find(contents)) { }
		protected override Object CloneAsset() { var c = (Material)base.CloneAsset(); c.props = new Dictionary<int, object>(props); c.st = new Dictionary<int, (Vector2, Vector2)>(st); return c; }

		public Color color { get => GetColor(Color_); set => SetColor(Color_, value); }
		public Texture mainTexture { get => GetTexture(MainTex); set => SetTexture(MainTex, value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

		T Get<T>(int id) => props.TryGetValue(id, out var v) && v is T t ? t : default;
		/// <summary>
		/// True only for ids set on this material, which the shader constructor starts with _Color
		/// and _MainTex; Unity answers from the properties the shader declares.
		/// </summary>
		public bool HasProperty(string name) => props.ContainsKey(Shader.PropertyToID(name));
		public bool HasProperty(int id) => props.ContainsKey(id);
		public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
		public Color GetColor(int id) => Get<Color>(id);
		public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
		public void SetColor(int id, Color value) => props[id] = value;
		public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
		public float GetFloat(int id) => Get<float>(id);
		public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
		public void SetFloat(int id, float value) => props[id] = value;
		public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
		public Texture GetTexture(int id) => Get<Texture>(id);
		public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
		public void SetTexture(int id, Texture value) => props[id] = value;
		public Vector2 GetTextureOffset(string name) => st.TryGetValue(Shader.PropertyToID(name), out var v) ? v.off : Vector2.zero;
		public Vector2 GetTextureScale(string name) => st.TryGetValue(Shader.PropertyToID(name), out var v) ? v.scale : new Vector2(1f, 1f);
		public void SetTextureOffset(string name, Vector2 offset) => st[Shader.PropertyToID(name)] = (offset, GetTextureScale(name));
		public void SetTextureScale(string name, Vector2 scale) => st[Shader.PropertyToID(name)] = (GetTextureOffset(name), scale);

		// Colours and floats both materials hold are blended; the rest is taken from start.
		public void Lerp(Material start, Material end, float t)
		{
			t = Mathf.Clamp01(t);
			foreach (var kv in start.props)
			{
				end.props.TryGetValue(kv.Key, out var e);
				props[kv.Key] = kv.Value switch
				{
					Color a when e is Color b => Color.Lerp(a, b, t),
					float a when e is float b => a + (b - a) * t,
					_ => kv.Value
				};
			}
		}
	}
}
