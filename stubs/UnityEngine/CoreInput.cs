// Stand-in of the Unity engine API (not Unity): Time, Input, KeyCode, Touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_DeltaTime, s_FixedDeltaTime = 0.02f;
		internal static int s_FrameCount;
		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float fixedDeltaTime { get { return s_FixedDeltaTime; } set { s_FixedDeltaTime = value; } }
		public static int frameCount { get { return s_FrameCount; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>(), s_Next = new HashSet<KeyCode>();
		internal static Vector3 s_Mouse, s_PrevMouse, s_NextMouse;
		internal static Dictionary<string, float> s_AxisOverride = new Dictionary<string, float>();
		internal static Dictionary<string, float> s_Axis = new Dictionary<string, float>();
		internal static Touch[] s_Touches = new Touch[0], s_NextTouches = new Touch[0];
		internal static string s_InputString = "", s_NextInputString = "";

		internal static void BeginFrame()
		{
			s_Prev = s_Held;
			s_Held = new HashSet<KeyCode>(s_Next);
			s_PrevMouse = s_Mouse;
			s_Mouse = s_NextMouse;
			s_Touches = s_NextTouches;
			s_InputString = s_NextInputString ?? "";
			s_NextInputString = "";
			float dt = 1f / 60f;
			Smooth("Horizontal", Key(KeyCode.RightArrow, KeyCode.D) - Key(KeyCode.LeftArrow, KeyCode.A), dt);
			Smooth("Vertical", Key(KeyCode.UpArrow, KeyCode.W) - Key(KeyCode.DownArrow, KeyCode.S), dt);
			s_Axis["Mouse X"] = (s_Mouse.x - s_PrevMouse.x) * 0.1f;
			s_Axis["Mouse Y"] = (s_Mouse.y - s_PrevMouse.y) * 0.1f;
		}
		static float Key(KeyCode a, KeyCode b) { return s_Held.Contains(a) || s_Held.Contains(b) ? 1f : 0f; }
		static void Smooth(string axis, float target, float dt)
		{
			float v;
			s_Axis.TryGetValue(axis, out v);
			if (target != 0f && v * target < 0f) v = 0f;
			float rate = 3f * dt;
			if (target == 0f) v = Math.Abs(v) <= rate ? 0f : v - Math.Sign(v) * rate;
			else v = Math.Abs(target - v) <= rate ? target : v + Math.Sign(target - v) * rate;
			s_Axis[axis] = v;
		}
		internal static void Clear()
		{
			s_Held.Clear(); s_Prev.Clear(); s_Next.Clear();
			s_Mouse = s_PrevMouse = s_NextMouse = new Vector3(0f, 0f, 0f);
			s_AxisOverride.Clear(); s_Axis.Clear();
			s_Touches = s_NextTouches = new Touch[0];
			s_InputString = s_NextInputString = "";
		}

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key) && !s_Prev.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Held.Contains(key) && s_Prev.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName)
		{
			float v;
			if (s_AxisOverride.TryGetValue(axisName, out v)) return v;
			return s_Axis.TryGetValue(axisName, out v) ? v : 0f;
		}
		public static string[] GetJoystickNames() { return new string[0]; }
		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static string inputString { get { return s_InputString; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static int touchCount { get { return s_Touches.Length; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310,
		LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
		Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19,
		Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5, Joystick2Button6, Joystick2Button7, Joystick2Button8, Joystick2Button9,
		Joystick2Button10, Joystick2Button11, Joystick2Button12, Joystick2Button13, Joystick2Button14, Joystick2Button15, Joystick2Button16, Joystick2Button17, Joystick2Button18, Joystick2Button19,
		Joystick3Button0 = 390, Joystick3Button1, Joystick3Button2, Joystick3Button3, Joystick3Button4, Joystick3Button5, Joystick3Button6, Joystick3Button7, Joystick3Button8, Joystick3Button9,
		Joystick3Button10, Joystick3Button11, Joystick3Button12, Joystick3Button13, Joystick3Button14, Joystick3Button15, Joystick3Button16, Joystick3Button17, Joystick3Button18, Joystick3Button19,
		Joystick4Button0 = 410, Joystick4Button1, Joystick4Button2, Joystick4Button3, Joystick4Button4, Joystick4Button5, Joystick4Button6, Joystick4Button7, Joystick4Button8, Joystick4Button9,
		Joystick4Button10, Joystick4Button11, Joystick4Button12, Joystick4Button13, Joystick4Button14, Joystick4Button15, Joystick4Button16, Joystick4Button17, Joystick4Button18, Joystick4Button19,
	}
}
