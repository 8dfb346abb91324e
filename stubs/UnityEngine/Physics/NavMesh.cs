// Stand-in for the Unity engine: NavMesh queries over an open flat ground (every point is walkable, paths are straight).
namespace UnityEngine
{
	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public float distance { get; set; }
		public bool hit { get; set; }
	}

	public sealed class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
	}

	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			return true;
		}
		// Open ground has no edge nearer than the point itself.
		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, distance = 0f, hit = true };
			return true;
		}
	}
}
