// Stand-in for the Unity engine: GameObject (components, active flags, tags, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds components, active state, tag and layer on the object, and searches EngineCore.objects
	/// for Find. Tag and layer accept any value here, while Unity rejects a tag that is not defined
	/// and a layer outside 0 to 31.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool inScene, keep, activeCached;
		bool m_active = true;
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			inScene = true; activeCached = true;
			EngineCore.objects.Add(this);
			AddComponent(typeof(Transform));
		}
		internal GameObject(string name, bool shell) { this.name = name; }

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && inScene && (m_transform == null || m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { if (m_active == value) return; m_active = value; EngineCore.Refresh(this); }
		internal void SetActiveRaw(bool value) => m_active = value;

		public Component AddComponent(Type componentType) => EngineCore.AddComponent(this, componentType);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		internal void Attach(Component c) { c.m_gameObject = this; comps.Add(c); if (c is Transform t) m_transform = t; }

		public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) { foreach (var c in comps) if (c.GetType().Name == type || c.GetType().FullName == type) return c; return null; }
		public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var r = new List<Component>();
			Collect(this, type, includeInactive, r);
			var a = (Component[])Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), r.Count);
			r.CopyTo(a);
			return a;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var r = new List<Component>();
			Collect(this, typeof(T), includeInactive, r);
			var a = new T[r.Count];
			for (int i = 0; i < a.Length; i++) a[i] = (T)(object)r[i];
			return a;
		}
		static void Collect(GameObject g, Type type, bool inactive, List<Component> r)
		{
			if (!inactive && !g.m_active) return;
			foreach (var c in g.comps) if (type.IsInstanceOfType(c)) r.Add(c);
			foreach (var ch in g.m_transform.children) Collect(ch.gameObject, type, inactive, r);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => EngineCore.Send(new[] { this }, methodName, value, options);
		public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, object value) => SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			var l = new List<GameObject>();
			for (var t = m_transform; t != null; t = t.parent) l.Add(t.gameObject);
			EngineCore.Send(l, methodName, value, options);
		}
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object value) => BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			var l = new List<GameObject>();
			EngineCore.Subtree(this, l);
			EngineCore.Send(l, methodName, value, options);
		}

		public Renderer renderer => GetComponent(typeof(Renderer)) as Renderer;
		public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;
		public Animation animation => GetComponent(typeof(Animation)) as Animation;
		public Rigidbody rigidbody => GetComponent(typeof(Rigidbody)) as Rigidbody;
		public Collider collider => GetComponent(typeof(Collider)) as Collider;
		public Light light => GetComponent(typeof(Light)) as Light;
		public Camera camera => GetComponent(typeof(Camera)) as Camera;
		public ParticleSystem particleSystem => GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		public GUIText guiText => GetComponent(typeof(GUIText)) as GUIText;
		public GUITexture guiTexture => GetComponent(typeof(GUITexture)) as GUITexture;
		public ParticleEmitter particleEmitter => GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;

		public static GameObject Find(string name)
		{
			bool root = name.StartsWith("/");
			var parts = name.TrimStart('/').Split('/');
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			foreach (var g in EngineCore.objects)
			{
				if (g.name != parts[0] || (root && g.m_transform.parent != null)) continue;
				var t = rest.Length == 0 ? g.m_transform : g.m_transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { foreach (var g in EngineCore.objects) if (g.tag == tag && g.activeInHierarchy) return g; return null; }
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineCore.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}
}
