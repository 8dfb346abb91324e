// Stand-in for the MegaFiers mesh-deformation plug-in: the modifier components hold the settings the game writes (deformation is visual only).
using UnityEngine;

public enum MegaAxis { X, Y, Z }

public enum MegaEffectAxis { X, Y, XY }

public class MegaModifyObject : MonoBehaviour
{
	public Mesh cachedMesh;
}

public class MegaTaper : MonoBehaviour
{
	public float amount, crv, dir, from, to;
	public MegaAxis axis = MegaAxis.X;
	public MegaEffectAxis EAxis = MegaEffectAxis.XY;
	public bool sym, doRegion;
}

public class MegaFFD4x4x4 : MonoBehaviour
{
	public Vector3 Offset, gizmoPos, gizmoRot, gizmoScale = Vector3.one;
	public float KnotSize = 0.1f;
	public bool inVol;
	public Vector3[] pt = new Vector3[64];
}
