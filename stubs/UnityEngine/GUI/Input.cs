// Stand-in for the Unity engine: Input (keys, buttons, axes, mouse, touches), Touch, TouchPhase, KeyCode.
// The driver sets the state (Driver.SetKey ...); it is latched at the start of each frame, and the
// one-frame flags (downs, ups) are cleared after OnGUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43,
		Comma = 44, Minus = 45, Period = 46, Slash = 47, Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96, Delete = 127,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339,
		JoystickButton10 = 340, JoystickButton11 = 341, JoystickButton12 = 342, JoystickButton13 = 343, JoystickButton14 = 344, JoystickButton15 = 345, JoystickButton16 = 346, JoystickButton17 = 347, JoystickButton18 = 348, JoystickButton19 = 349,
		Joystick1Button0 = 350, Joystick1Button1 = 351, Joystick1Button2 = 352, Joystick1Button3 = 353, Joystick1Button4 = 354, Joystick1Button5 = 355, Joystick1Button6 = 356, Joystick1Button7 = 357, Joystick1Button8 = 358, Joystick1Button9 = 359,
		Joystick1Button10 = 360, Joystick1Button11 = 361, Joystick1Button12 = 362, Joystick1Button13 = 363, Joystick1Button14 = 364, Joystick1Button15 = 365, Joystick1Button16 = 366, Joystick1Button17 = 367, Joystick1Button18 = 368, Joystick1Button19 = 369,
		Joystick2Button0 = 370, Joystick2Button1 = 371, Joystick2Button2 = 372, Joystick2Button3 = 373, Joystick2Button4 = 374, Joystick2Button5 = 375, Joystick2Button6 = 376, Joystick2Button7 = 377, Joystick2Button8 = 378, Joystick2Button9 = 379,
		Joystick2Button10 = 380, Joystick2Button11 = 381, Joystick2Button12 = 382, Joystick2Button13 = 383, Joystick2Button14 = 384, Joystick2Button15 = 385, Joystick2Button16 = 386, Joystick2Button17 = 387, Joystick2Button18 = 388, Joystick2Button19 = 389,
		Joystick3Button0 = 390, Joystick3Button1 = 391, Joystick3Button2 = 392, Joystick3Button3 = 393, Joystick3Button4 = 394, Joystick3Button5 = 395, Joystick3Button6 = 396, Joystick3Button7 = 397, Joystick3Button8 = 398, Joystick3Button9 = 399,
		Joystick3Button10 = 400, Joystick3Button11 = 401, Joystick3Button12 = 402, Joystick3Button13 = 403, Joystick3Button14 = 404, Joystick3Button15 = 405, Joystick3Button16 = 406, Joystick3Button17 = 407, Joystick3Button18 = 408, Joystick3Button19 = 409,
		Joystick4Button0 = 410, Joystick4Button1 = 411, Joystick4Button2 = 412, Joystick4Button3 = 413, Joystick4Button4 = 414, Joystick4Button5 = 415, Joystick4Button6 = 416, Joystick4Button7 = 417, Joystick4Button8 = 418, Joystick4Button9 = 419,
		Joystick4Button10 = 420, Joystick4Button11 = 421, Joystick4Button12 = 422, Joystick4Button13 = 423, Joystick4Button14 = 424, Joystick4Button15 = 425, Joystick4Button16 = 426, Joystick4Button17 = 427, Joystick4Button18 = 428, Joystick4Button19 = 429
	}

	public static class Input
	{
		// Set by the driver for the next frame.
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), taps = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> setAxes = new Dictionary<string, float>();
		internal static Vector3 nextMouse;
		internal static Touch[] nextTouches;
		// This frame's state.
		static HashSet<KeyCode> cur = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> bDown = new HashSet<string>(), bUp = new HashSet<string>();
		static Vector3 mouse, lastMouse;
		static Touch[] m_touches = new Touch[0];
		// Unity's default input manager: axis/button name -> negative and positive keys.
		static readonly Dictionary<string, (KeyCode[] neg, KeyCode[] pos)> keyAxes = new Dictionary<string, (KeyCode[], KeyCode[])>
		{
			["Horizontal"] = (new[] { KeyCode.LeftArrow, KeyCode.A }, new[] { KeyCode.RightArrow, KeyCode.D }),
			["Vertical"] = (new[] { KeyCode.DownArrow, KeyCode.S }, new[] { KeyCode.UpArrow, KeyCode.W }),
			["Fire1"] = (new KeyCode[0], new[] { KeyCode.LeftControl, KeyCode.Mouse0 }),
			["Fire2"] = (new KeyCode[0], new[] { KeyCode.LeftAlt, KeyCode.Mouse1 }),
			["Fire3"] = (new KeyCode[0], new[] { KeyCode.LeftCommand, KeyCode.Mouse2 }),
			["Jump"] = (new KeyCode[0], new[] { KeyCode.Space }),
			["Submit"] = (new KeyCode[0], new[] { KeyCode.Return, KeyCode.KeypadEnter }),
			["Cancel"] = (new KeyCode[0], new[] { KeyCode.Escape }),
		};

		internal static void Latch()
		{
			var now = new HashSet<KeyCode>(held); now.UnionWith(taps); taps.Clear();
			down.Clear(); up.Clear();
			foreach (var k in now) if (!cur.Contains(k)) down.Add(k);
			foreach (var k in cur) if (!now.Contains(k)) up.Add(k);
			cur = now;
			lastMouse = mouse; mouse = nextMouse;
			var names = new HashSet<string>(setAxes.Keys); names.UnionWith(keyAxes.Keys); names.UnionWith(axes.Keys);
			var vals = new Dictionary<string, float>();
			bDown.Clear(); bUp.Clear();
			foreach (var n in names)
			{
				float v = Value(n); vals[n] = v;
				axes.TryGetValue(n, out float was);
				if (v != 0f && was == 0f) bDown.Add(n);
				if (v == 0f && was != 0f) bUp.Add(n);
			}
			axes = vals;
			if (nextTouches != null) { m_touches = nextTouches; nextTouches = null; }
			else
			{
				var l = new List<Touch>();
				foreach (var t in m_touches)
				{
					if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
					var s = t; s.phase = TouchPhase.Stationary; s.deltaPosition = Vector2.zero; l.Add(s);
				}
				m_touches = l.ToArray();
			}
			// A mouse press also clicks the legacy GUI there (GUI space has y downwards).
			if (down.Contains(KeyCode.Mouse0)) GUI.clicks.Add(new Vector2(mouse.x, Screen.height - mouse.y));
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); bDown.Clear(); bUp.Clear(); }
		internal static void Clear()
		{
			held.Clear(); taps.Clear(); setAxes.Clear(); cur.Clear(); axes.Clear(); EndFrame();
			nextMouse = mouse = lastMouse = Vector3.zero; nextTouches = null; m_touches = new Touch[0];
		}
		static float Value(string n)
		{
			if (setAxes.TryGetValue(n, out float v) && v != 0f) return v;
			if (keyAxes.TryGetValue(n, out var k)) return (Array.Exists(k.pos, cur.Contains) ? 1f : 0f) - (Array.Exists(k.neg, cur.Contains) ? 1f : 0f);
			if (n == "Mouse X") return (mouse.x - lastMouse.x) * 0.1f;
			if (n == "Mouse Y") return (mouse.y - lastMouse.y) * 0.1f;
			return 0f;
		}

		internal static KeyCode KeyByName(string name)
		{
			string n = name.Trim().ToLowerInvariant();
			if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
			if (n.Length == 3 && n[0] == '[' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
			switch (n)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
				case "left cmd": return KeyCode.LeftCommand;
				case "right cmd": return KeyCode.RightCommand;
				case "enter": return KeyCode.KeypadEnter;
			}
			if (Enum.TryParse(n.Replace(" ", ""), true, out KeyCode k) && !char.IsDigit(n[0])) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetKey(KeyCode key) => cur.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKey(string name) => GetKey(KeyByName(name));
		public static bool GetKeyDown(string name) => GetKeyDown(KeyByName(name));
		public static bool GetKeyUp(string name) => GetKeyUp(KeyByName(name));
		public static bool anyKey => cur.Count > 0;
		public static bool anyKeyDown => down.Count > 0;
		/// <summary>
		/// An unknown button name gives false here (and in GetButtonDown and GetButtonUp), where
		/// Unity throws an ArgumentException for a button that is not set up.
		/// </summary>
		public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0f;
		public static bool GetButtonDown(string buttonName) => bDown.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => bUp.Contains(buttonName);
		/// <summary>
		/// Values are returned as latched, with no smoothing, so GetAxis and GetAxisRaw give the
		/// same number here, whereas Unity eases keyboard axes toward their target over several
		/// frames. A name with no entry gives 0 here, where Unity throws an ArgumentException for
		/// an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);
		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static int touchCount => m_touches.Length;
		public static Touch[] touches => (Touch[])m_touches.Clone();
		public static Touch GetTouch(int index) => m_touches[index];
		public static bool multiTouchEnabled { get; set; } = true;
		/// <summary>
		/// Always zero here, whereas Unity reports the device's accelerometer.
		/// </summary>
		public static Vector3 acceleration => Vector3.zero;
		/// <summary>
		/// Always empty here, whereas Unity gives a name for each connected controller.
		/// </summary>
		public static string[] GetJoystickNames() => new string[0];
	}
}
