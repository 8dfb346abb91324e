// Stand-in for the Unity engine: GUIElement, GUIText and GUITexture (screen-placed legacy elements; nothing is drawn,
// an enabled GUIText's text is recorded with the frame's GUI texts).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		// Screen rect (y up): centred on the transform's x, y in viewport units, sized by its scale in screen units.
		public virtual Rect GetScreenRect(Camera camera)
		{
			Vector3 p = transform.position, s = transform.localScale;
			return new Rect((p.x - s.x * 0.5f) * Screen.width, (p.y - s.y * 0.5f) * Screen.height, s.x * Screen.width, s.y * Screen.height);
		}
		public Rect GetScreenRect() => GetScreenRect(null);
		public bool HitTest(Vector3 screenPosition) => HitTest(screenPosition, null);
		public bool HitTest(Vector3 screenPosition, Camera camera) => enabled && gameObject.activeInHierarchy && GetScreenRect(camera).Contains(screenPosition);
	}

	public sealed class GUIText : GUIElement
	{
		Material m_material;
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public Vector2 pixelOffset { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Material material { get => m_material ?? (m_material = new Material(Shader.Find("GUI/Text Shader"))); set => m_material = value; }
		public Color color { get => material.color; set => material.color = value; }
		public override Rect GetScreenRect(Camera camera)
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y, 0f, 0f);
		}
		internal override void AfterClone(Dictionary<Object, Object> map) { if (m_material != null) m_material = new Material(m_material); }
	}

	public enum TextAlignment { Left, Center, Right }

	public sealed class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public override Rect GetScreenRect(Camera camera)
		{
			Rect b = base.GetScreenRect(camera), i = pixelInset;
			return new Rect(b.x + i.x, b.y + i.y, b.width + i.width, b.height + i.height);
		}
	}
}
