// Stand-in for the Unity engine: Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.transform;
		public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }
		/// <summary>
		/// The tag is read-only in this stub, while Unity's Component.tag also has a setter that
		/// changes the GameObject's tag.
		/// </summary>
		public string tag => m_gameObject.tag;

		// Hooks for the other parts of the stand-in (see the engine contract).
		internal virtual void AfterClone(Dictionary<Object, Object> map) { }
		internal virtual void OnAddedInternal() { }
		internal virtual void OnDestroyInternal() { }

		public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public Component GetComponent(string type) => m_gameObject.GetComponent(type);
		public Component[] GetComponentsInChildren(Type type) => m_gameObject.GetComponentsInChildren(type, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => m_gameObject.GetComponentsInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) { var a = GetComponentsInChildren(type); return a.Length > 0 ? a[0] : null; }
		/// <summary>
		/// This walks the object and every parent whether active or not, unlike Unity, whose
		/// overload without includeInactive returns only components on active GameObjects.
		/// </summary>
		public Component GetComponentInParent(Type type) { for (Transform t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent(type); if (c != null) return c; } return null; }

		public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_gameObject.SendMessage(methodName, value, options);
		public void SendMessageUpwards(string methodName) => m_gameObject.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => m_gameObject.SendMessageUpwards(methodName, value);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => m_gameObject.SendMessageUpwards(methodName, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => m_gameObject.SendMessageUpwards(methodName, value, options);
		public void BroadcastMessage(string methodName) => m_gameObject.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => m_gameObject.BroadcastMessage(methodName, value);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => m_gameObject.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => m_gameObject.BroadcastMessage(methodName, value, options);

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
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && mb.awoken && !destroyed && m_gameObject.activeCached) EngineCore.Message(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}
}
