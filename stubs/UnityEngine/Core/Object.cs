// Stand-in for the Unity engine: UnityEngine.Object (names, ids, fake null, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string m_name = "";

		public virtual string name { get => m_name; set => m_name = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => id;
		public override bool Equals(object o) => o == null ? destroyed : o is Object b && this == b;
		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);

		internal Object RawClone() { var c = (Object)MemberwiseClone(); c.id = ++nextId; c.destroyed = false; return c; }
		// Copy of an asset (Material, Mesh, ...) by Instantiate; override to deep-copy private collections.
		protected virtual Object CloneAsset() => RawClone();

		public static Object Instantiate(Object original) => EngineCore.Instantiate(original, null, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineCore.Instantiate(original, position, rotation);
		internal Object CloneAssetInternal() { var c = CloneAsset(); c.id = ++nextId; c.destroyed = false; c.name = name + "(Clone)"; return c; }

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if ((object)obj != null) EngineCore.destroys.Add((obj, EngineCore.time + t)); }
		public static void DestroyImmediate(Object obj) => EngineCore.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			// This stub marks any GameObject with no root check, while Unity warns when the target
			// is not a root GameObject or a component on one.
			if (target is GameObject g) g.keep = true; else if (target is Component c && (object)c.gameObject != null) c.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type)
		{
			var r = new List<Object>();
			foreach (var g in EngineCore.objects)
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) r.Add(g);
				foreach (var c in g.comps) if (type.IsInstanceOfType(c)) r.Add(c);
			}
			var a = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), r.Count);
			r.CopyTo(a);
			return a;
		}
	}
}
