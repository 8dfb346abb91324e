/*
 * Prepares a head mesh for deformation. On Awake it stores itself in the static com field,
 * optionally swaps in the Android mesh, then adds a MegaModifyObject holding a copy of the shared
 * mesh and a MegaTaper with fixed settings. LoadFaceRoomNow destroys those two components and
 * reruns Awake on com to rebuild them. CleanUp destroys them unless thisIsFaceRoom is set.
 */
using System;
using UnityEngine;

[Serializable]
public class UV_HeadModify : MonoBehaviour
{
	[NonSerialized]
	public static UV_HeadModify com;

	public bool editorTestUV;

	private bool setupMegaModifers;

	private MegaModifyObject mega;

	private MegaTaper taper;

	public Mesh iosMesh;

	public Mesh desktopMesh;

	public Mesh androidMesh;

	public bool thisIsFaceRoom;

	public UV_HeadModify()
	{
		// Nothing in this class changes this value, so the modifiers are always added when a mesh
		// is present.
		this.setupMegaModifers = true;
	}

	public virtual void LoadFaceRoomNow()
	{
		if (this.taper != null)
		{
			// Object.Destroy takes effect at the end of the frame, so the old modifiers still
			// exist alongside the new ones that Awake adds during that frame.
			UnityEngine.Object.Destroy(this.taper);
		}
		if (this.mega != null)
		{
			UnityEngine.Object.Destroy(this.mega);
		}
		Debug.Log("UV_HEADMODIFY: LoadFaceRoomNow()");
		// Rebuilds on whichever instance registered last in com, which may not be this one.
		if (UV_HeadModify.com != null)
		{
			UV_HeadModify.com.Awake();
		}
	}

	public virtual void Awake()
	{
		UV_HeadModify.com = this;
		this.AwakeCoroutine();
	}

	public virtual void AwakeCoroutine()
	{
		if (this.androidMesh != null)
		{
			Debug.Log("UV_HEADMODIFY: Vertically Flipping Webcam Mesh UVs on Android ...");
			((MeshFilter)this.GetComponent(typeof(MeshFilter))).mesh.Clear(false);
			// The filter ends with androidMesh as its shared mesh. The temporary copy assigned in
			// between is destroyed.
			Mesh mesh = (Mesh)UnityEngine.Object.Instantiate(this.androidMesh);
			((MeshFilter)this.GetComponent(typeof(MeshFilter))).mesh = mesh;
			((MeshFilter)this.GetComponent(typeof(MeshFilter))).sharedMesh = this.androidMesh;
			UnityEngine.Object.Destroy(mesh);
		}
		if (this.setupMegaModifers && ((MeshFilter)this.GetComponent(typeof(MeshFilter))).mesh != null)
		{
			this.mega = (MegaModifyObject)this.gameObject.AddComponent(typeof(MegaModifyObject));
			// The modifier gets its own copy of the shared mesh rather than the asset itself.
			this.mega.cachedMesh = (Mesh)UnityEngine.Object.Instantiate(((MeshFilter)this.GetComponent(typeof(MeshFilter))).sharedMesh);
			this.taper = (MegaTaper)this.gameObject.AddComponent(typeof(MegaTaper));
			// The taper settings are fixed in code, and no inspector field on this class changes
			// them.
			this.taper.amount = -0.2f;
			this.taper.crv = 0;
			this.taper.dir = 0;
			this.taper.axis = MegaAxis.Z;
			this.taper.EAxis = MegaEffectAxis.X;
			this.taper.sym = true;
			this.taper.doRegion = true;
			this.taper.from = -0.2f;
			this.taper.to = 0;
		}
	}

	public virtual void CleanUp()
	{
		Debug.LogWarning("UV_HEADMODIFY: This cleanup function causes the mesh to dissappear with the newest version of Megafiers!");
		// A face-room head keeps its modifiers.
		if (!this.thisIsFaceRoom)
		{
			if (this.taper != null)
			{
				UnityEngine.Object.Destroy(this.taper);
			}
			if (this.mega != null)
			{
				UnityEngine.Object.Destroy(this.mega);
			}
		}
	}

	public virtual void Main()
	{
	}
}
