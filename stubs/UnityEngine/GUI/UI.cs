// Stand-in for the Unity engine: UnityEngine.UI graphics and selectables, and CanvasRenderer (state only; nothing is drawn).
using System;

namespace UnityEngine
{
	// Alpha of a UI element; a cross-fade runs from the value at its start to its target over its duration.
	public sealed class CanvasRenderer : Component
	{
		float from = 1f, to = 1f, start, duration;
		bool real;
		float Now => real ? Time.realtimeSinceStartup : Time.time;
		public float GetAlpha() => duration <= 0f ? to : Mathf.Lerp(from, to, (Now - start) / duration);
		public void SetAlpha(float alpha) { from = to = alpha; duration = 0f; }
		internal void Fade(float alpha, float seconds, bool ignoreTimeScale)
		{
			from = GetAlpha(); to = alpha; real = ignoreTimeScale; start = Now; duration = seconds;
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public CanvasRenderer canvasRenderer => GetComponent(typeof(CanvasRenderer)) as CanvasRenderer ?? (CanvasRenderer)gameObject.AddComponent(typeof(CanvasRenderer));
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration, ignoreTimeScale);
	}

	public class Image : Graphic
	{
		float m_fill = 1f;
		public float fillAmount { get => m_fill; set => m_fill = Mathf.Clamp01(value); }
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}
}
