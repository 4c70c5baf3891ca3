// Stand-in of the Unity engine API (not Unity): host-facing GUI record and the frame's OnGUI events.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class StandIn
	{
		public struct GuiItem
		{
			public string kind;
			public Rect rect;
			public string text;
			public override string ToString() { return kind + " (" + rect.x + "," + rect.y + " " + rect.width + "x" + rect.height + ") " + text; }
		}

		static readonly List<GuiItem> s_GuiDrawn = new List<GuiItem>();
		static int s_GuiFrame = -1;

		public static List<GuiItem> GuiDrawn { get { return s_GuiDrawn; } }

		internal static void GuiRecord(string kind, Rect rect, string text)
		{
			Event e = Event.current;
			if (e != null && e.type != EventType.Repaint) return;
			if (s_GuiFrame != Time.frameCount) { s_GuiDrawn.Clear(); s_GuiFrame = Time.frameCount; }
			s_GuiDrawn.Add(new GuiItem { kind = kind, rect = rect, text = text });
		}

		// The OnGUI events of the current frame, in Unity's order: input events, then Layout and Repaint.
		// The caller sets Event.current to each in turn and calls every OnGUI.
		internal static List<Event> GuiEvents()
		{
			s_GuiDrawn.Clear();
			s_GuiFrame = Time.frameCount;
			Vector3 m = Input.mousePosition;
			Vector2 pos = new Vector2(m.x, Screen.height - m.y);
			List<Event> list = new List<Event>();
			for (int b = 0; b < 3; b++)
			{
				if (Input.GetMouseButtonDown(b)) list.Add(new Event { type = EventType.MouseDown, button = b, mousePosition = pos });
				if (Input.GetMouseButtonUp(b)) list.Add(new Event { type = EventType.MouseUp, button = b, mousePosition = pos });
			}
			foreach (KeyCode k in Input.s_Held)
				if (!Input.s_Prev.Contains(k) && k < KeyCode.Mouse0) list.Add(new Event { type = EventType.KeyDown, keyCode = k, mousePosition = pos });
			foreach (char c in Input.inputString)
				if (c != '\b') list.Add(new Event { type = EventType.KeyDown, character = c, mousePosition = pos });
			foreach (KeyCode k in Input.s_Prev)
				if (!Input.s_Held.Contains(k) && k < KeyCode.Mouse0) list.Add(new Event { type = EventType.KeyUp, keyCode = k, mousePosition = pos });
			list.Add(new Event { type = EventType.Layout, mousePosition = pos });
			list.Add(new Event { type = EventType.Repaint, mousePosition = pos });
			return list;
		}
	}
}
