// Stand-in for the Unity engine: Renderer and its kinds, MeshFilter (state only; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		HashSet<Material> own = new HashSet<Material>();   // instances this renderer made or was given through material(s)
		public bool enabled { get; set; } = true;

		Material Own(int i)
		{
			var m = mats[i];
			if (m == null || own.Contains(m)) return m;
			m = new Material(m) { name = m.name + " (Instance)" };
			own.Add(m); mats[i] = m;
			return m;
		}
		public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = value == null ? new Material[0] : (Material[])value.Clone(); }
		public Material material
		{
			get => mats.Length > 0 ? Own(0) : null;
			set { sharedMaterial = value; if (value != null) own.Add(value); }
		}
		public Material[] materials
		{
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set { sharedMaterials = value; foreach (var m in mats) if (m != null) own.Add(m); }
		}

		internal virtual Mesh BoundsMesh => null;
		// World box of the mesh's local bounds (a unit box when there is no mesh data) through the transform.
		public Bounds bounds
		{
			get
			{
				var mesh = BoundsMesh;
				Bounds l = mesh != null && mesh.bounds.size != Vector3.zero ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				var t = transform;
				Bounds w = new Bounds(t.TransformPoint(l.min), Vector3.zero);
				for (int i = 1; i < 8; i++)
					w.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? l.max.x : l.min.x, (i & 2) != 0 ? l.max.y : l.min.y, (i & 4) != 0 ? l.max.z : l.min.z)));
				return w;
			}
		}

		internal override void AfterClone(Dictionary<Object, Object> map)
		{
			mats = (Material[])mats.Clone();
			own = new HashSet<Material>();
		}
	}

	public class MeshRenderer : Renderer
	{
		internal override Mesh BoundsMesh => (GetComponent(typeof(MeshFilter)) as MeshFilter)?.sharedMesh;
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		internal override Mesh BoundsMesh => sharedMesh;
		internal override void AfterClone(Dictionary<Object, Object> map)
		{
			base.AfterClone(map);
			bones = Array.ConvertAll(bones, b => b != null && map.TryGetValue(b, out var c) ? (Transform)c : b);
		}
	}

	/// <summary>
	/// Empty here; Unity's TrailRenderer has its own members such as time, startWidth and endWidth.
	/// </summary>
	public class TrailRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class MeshFilter : Component
	{
		Mesh m_mesh;
		bool instanced;
		public Mesh sharedMesh { get => m_mesh; set { m_mesh = value; instanced = false; } }
		// First read of mesh gives this filter its own copy, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (m_mesh != null && !instanced) { var n = m_mesh.name; m_mesh = (Mesh)Instantiate(m_mesh); m_mesh.name = n + " Instance"; instanced = true; }
				return m_mesh;
			}
			set { m_mesh = value; instanced = true; }
		}
		internal override void AfterClone(Dictionary<Object, Object> map) => instanced = false;
	}
}
