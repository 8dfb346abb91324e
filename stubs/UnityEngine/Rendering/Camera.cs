// Stand-in for the Unity engine: Camera (settings and plain projection maths; it draws nothing), Light, LensFlare, Projector.
using System;

namespace UnityEngine
{
	public enum LightType { Spot, Directional, Point, Area }
	public enum LightShadows { None, Hard, Soft }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		/// <summary>
		/// Here the getter returns the stored array, so changing one element changes the camera.
		/// Unity's getter returns a copy, so a change there only takes effect once the array is
		/// assigned back.
		/// </summary>
		public float[] layerCullDistances { get; set; } = new float[32];
		public bool layerCullSpherical { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		internal Shader replacementShader;
		internal string replacementTag;

		// The first enabled, active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType(typeof(Camera))) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}
		// Set only while a camera renders; nothing renders here.
		public static Camera current => null;

		public int pixelWidth => targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width);
		public int pixelHeight => targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height);
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);
		public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;
		/// <summary>
		/// The shader and tag are only stored and nothing reads them, since nothing renders here.
		/// In Unity they make the camera draw its objects with the replacement shader chosen by the
		/// tag.
		/// </summary>
		public void SetReplacementShader(Shader shader, string replacementTag) { replacementShader = shader; this.replacementTag = replacementTag; }
		public void ResetReplacementShader() { replacementShader = null; replacementTag = null; }

		// Half extents of the view at distance 1 (perspective) or of the box (orthographic).
		Vector2 Half => orthographic ? new Vector2(orthographicSize * aspect, orthographicSize) : new Vector2(Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * aspect, Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad));
		// Viewport (0..1, 0..1) and distance along forward -> camera-local point.
		Vector3 Local(Vector3 v)
		{
			Vector2 hf = Half; float sx = v.x * 2f - 1f, sy = v.y * 2f - 1f;
			return orthographic ? new Vector3(sx * hf.x, sy * hf.y, v.z) : new Vector3(sx * hf.x * v.z, sy * hf.y * v.z, v.z);
		}
		Vector3 ToViewport(Vector3 s) => new Vector3((s.x - pixelRect.x) / pixelWidth, (s.y - pixelRect.y) / pixelHeight, s.z);
		Vector3 ToScreen(Vector3 v) => new Vector3(v.x * pixelWidth + pixelRect.x, v.y * pixelHeight + pixelRect.y, v.z);

		public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.rotation * Local(position);
		public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ToViewport(position));
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 hf = Half; float d = orthographic ? 1f : l.z;
			return new Vector3((l.x / (hf.x * d) + 1f) * 0.5f, (l.y / (hf.y * d) + 1f) * 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) => ToScreen(WorldToViewportPoint(position));
		public Vector3 ScreenToViewportPoint(Vector3 position) => ToViewport(position);
		public Vector3 ViewportToScreenPoint(Vector3 position) => ToScreen(position);
		// The ray starts on the near plane, as in Unity.
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 a = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 b = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(a, b - a);
		}
		public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ToViewport(position));
	}

	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public LightShadows shadows { get; set; }
	}

	public sealed class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1f;
	}

	public sealed class Projector : Behaviour
	{
		public float nearClipPlane { get; set; } = 0.1f;
		public float farClipPlane { get; set; } = 100f;
		public float fieldOfView { get; set; } = 60f;
	}
}
