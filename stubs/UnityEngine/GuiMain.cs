// Stand-in of the Unity engine API (not Unity): immediate-mode GUI (GUI, GUIUtility, Event, styles), GUIText/GUITexture, Font, TextMesh.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }
	public enum FocusType { Keyboard = 1, Passive = 2 }
	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Event
	{
		static Event s_Current;
		public EventType type;
		public Vector2 mousePosition;
		public Vector2 delta;
		public KeyCode keyCode;
		public char character;
		public int button;

		public Event() { }
		public Event(Event other)
		{
			type = other.type; mousePosition = other.mousePosition; delta = other.delta;
			keyCode = other.keyCode; character = other.character; button = other.button;
		}

		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }

		public static Event current
		{
			get { return s_Current; }
			set { s_Current = value; GUIUtility.s_NextId = 1; }
		}
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		static readonly GUIStyle s_None = new GUIStyle();
		public static GUIStyle none { get { return s_None; } }
		public GUIStyleState normal = new GUIStyleState(), onNormal = new GUIStyleState(), onActive = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public Font font;
		public int fontSize;
		public bool wordWrap;
	}

	public static class GUIUtility
	{
		internal static int s_NextId = 1;
		public static int keyboardControl;
		public static int GetControlID(FocusType focus) { return s_NextId++; }
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector3 pivot = pivotPoint;
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
				* Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
		static string s_NextName, s_FocusName;
		static readonly Dictionary<string, int> s_Names = new Dictionary<string, int>();

		internal static Rect ToScreen(Rect r)
		{
			Matrix4x4 m = matrix;
			float x = m.m00 * r.x + m.m01 * r.y + m.m03, y = m.m10 * r.x + m.m11 * r.y + m.m13;
			return new Rect(x, y, m.m00 * r.width + m.m01 * r.height, m.m10 * r.width + m.m11 * r.height);
		}

		public static void SetNextControlName(string name) { s_NextName = name; }
		public static void FocusControl(string name)
		{
			int id;
			s_FocusName = name;
			if (name != null && s_Names.TryGetValue(name, out id)) GUIUtility.keyboardControl = id;
		}

		static int NextControl()
		{
			int id = GUIUtility.GetControlID(FocusType.Keyboard);
			if (s_NextName != null)
			{
				s_Names[s_NextName] = id;
				if (s_NextName == s_FocusName) GUIUtility.keyboardControl = id;
				s_NextName = null;
			}
			return id;
		}

		public static void Label(Rect position, string text, GUIStyle style) { StandIn.GuiRecord("Label", ToScreen(position), text); }
		public static void Label(Rect position, GUIContent content) { StandIn.GuiRecord("Label", ToScreen(position), content != null ? content.text : null); }
		public static void Box(Rect position, string text, GUIStyle style) { StandIn.GuiRecord("Box", ToScreen(position), text); }
		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			StandIn.GuiRecord("Texture", ToScreen(position), image != null ? image.name : null);
		}

		public static string TextArea(Rect position, string text) { return TextArea(position, text, -1, null); }
		public static string TextArea(Rect position, string text, int maxLength) { return TextArea(position, text, maxLength, null); }
		public static string TextArea(Rect position, string text, GUIStyle style) { return TextArea(position, text, -1, style); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
		{
			int id = NextControl();
			text = text ?? "";
			Rect r = ToScreen(position);
			Event e = Event.current;
			if (e != null && e.type == EventType.MouseDown && r.Contains(e.mousePosition)) GUIUtility.keyboardControl = id;
			else if (e != null && e.type == EventType.KeyDown && GUIUtility.keyboardControl == id)
			{
				if (e.keyCode == KeyCode.Backspace) { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
				else if (e.character == '\n' || e.character == '\r') text += "\n";
				else if (e.character >= ' ') text += e.character;
				if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
			}
			StandIn.GuiRecord("TextArea", r, text);
			return text;
		}
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text;
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Font : Object
	{
		[SerializeField] Material m_Material;
		public Material material
		{
			get { return m_Material ?? (m_Material = new Material(Shader.Find("GUI/Text Shader")) { name = "Font Material" }); }
			set { m_Material = value; }
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1f;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public TextAlignment alignment = TextAlignment.Left;
	}
}
