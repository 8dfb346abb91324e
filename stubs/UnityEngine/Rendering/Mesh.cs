// Stand-in for the Unity engine: Mesh (vertex data held in arrays; nothing is drawn).
using System;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] v = new Vector3[0], n = new Vector3[0];
		Vector2[] t = new Vector2[0];
		int[] tris = new int[0];
		public Mesh() { }
		public Vector3[] vertices { get => (Vector3[])v.Clone(); set { v = (Vector3[])value.Clone(); RecalculateBounds(); } }
		public Vector3[] normals { get => (Vector3[])n.Clone(); set => n = (Vector3[])value.Clone(); }
		public Vector2[] uv { get => (Vector2[])t.Clone(); set => t = (Vector2[])value.Clone(); }
		public int[] triangles { get => (int[])tris.Clone(); set => tris = (int[])value.Clone(); }
		public int vertexCount => v.Length;
		public Bounds bounds { get; set; }

		public void Clear() => Clear(true);
		/// <summary>
		/// The flag is ignored here; in Unity it decides whether the vertex attribute layout is
		/// kept.
		/// </summary>
		public void Clear(bool keepVertexLayout) { v = new Vector3[0]; n = new Vector3[0]; t = new Vector2[0]; tris = new int[0]; bounds = default; }
		public void RecalculateBounds()
		{
			if (v.Length == 0) { bounds = default; return; }
			var b = new Bounds(v[0], Vector3.zero);
			foreach (var p in v) b.Encapsulate(p);
			bounds = b;
		}
		public void RecalculateNormals()
		{
			var acc = new Vector3[v.Length];
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				var f = Vector3.Cross(v[tris[i + 1]] - v[tris[i]], v[tris[i + 2]] - v[tris[i]]);
				acc[tris[i]] += f; acc[tris[i + 1]] += f; acc[tris[i + 2]] += f;
			}
			n = Array.ConvertAll(acc, a => a.normalized);
		}
		protected override Object CloneAsset() { var c = (Mesh)base.CloneAsset(); c.v = (Vector3[])v.Clone(); c.n = (Vector3[])n.Clone(); c.t = (Vector2[])t.Clone(); c.tris = (int[])tris.Clone(); return c; }
	}
}
