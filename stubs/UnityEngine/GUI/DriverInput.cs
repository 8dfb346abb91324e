// Stand-in for the Unity engine: the driver's input and GUI part (what a player's devices and screen would give).
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Driver
	{
		static readonly List<Vector2> pendingClicks = new List<Vector2>();
		// Texts the legacy GUI (OnGUI calls and enabled GUITexts) drew in the last frame.
		public static List<string> guiTexts = new List<string>();
		// Texts with their screen rects (GUI space, y downwards) from the last frame.
		public static IReadOnlyList<(Rect rect, string text)> guiDrawn => GUI.drawn;

		public static void SetKey(KeyCode key, bool held) { if (held) Input.held.Add(key); else Input.held.Remove(key); }
		// Down in the next frame, held for that frame only.
		public static void PressKey(KeyCode key) => Input.taps.Add(key);
		public static void SetAxis(string name, float value) => Input.setAxes[name] = value;
		// Mouse position in screen pixels (y upwards); button -1 only moves it.
		public static void SetMouse(Vector3 position, int button, bool held)
		{
			Input.nextMouse = position;
			if (button >= 0) SetKey(KeyCode.Mouse0 + button, held);
		}
		// The touches of the next frame; later frames keep them Stationary until new ones are set (Ended ones go).
		public static void SetTouches(params Touch[] touches) => Input.nextTouches = (Touch[])touches.Clone();
		// A GUI click at a point in GUI space (y downwards) for the next frame.
		public static void Click(Vector2 guiPoint) => pendingClicks.Add(guiPoint);

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void InitInput()
		{
			EngineEvents.BeginFrame += () => { GUI.clicks.Clear(); GUI.clicks.AddRange(pendingClicks); pendingClicks.Clear(); Input.Latch(); };
			EngineEvents.BeforeGUI += () =>
			{
				guiTexts.Clear(); GUI.Begin();
				foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)))
					if (t.enabled && !string.IsNullOrEmpty(t.text))
					{
						Rect r = t.GetScreenRect();
						GUI.drawn.Add((new Rect(r.x, Screen.height - r.y, r.width, r.height), t.text)); guiTexts.Add(t.text);
					}
			};
			EngineEvents.AfterGUI += () => { Input.EndFrame(); GUI.clicks.Clear(); };
			EngineEvents.Reset += () => { Input.Clear(); GUI.Clear(); guiTexts.Clear(); pendingClicks.Clear(); };
		}
	}
}
