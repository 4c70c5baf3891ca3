/*
 * Draws numbers as gizmo lines (seven-segment digits) facing the given camera, for editor
 * helpers such as LevelEditorHelper's chunk numbers.
 */
using UnityEngine;

public class TextGizmo
{
	private static TextGizmo _instance;
	public static TextGizmo Instance
	{
		get
		{
			if (_instance == null) _instance = new TextGizmo();
			return _instance;
		}
	}

	private const float DIGIT_HEIGHT = 2f;

	// Segments a..g as bits 0..6: top, top right, bottom right, bottom, bottom left, top left, middle.
	private static readonly int[] DIGIT_SEGMENTS = { 0x3F, 0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x07, 0x7F, 0x6F };

	/// <summary>
	/// The number is centred on position; a minus sign is drawn as a middle bar.
	/// </summary>
	public void DrawText(Camera camera, Vector3 position, int number)
	{
		if (camera == null) return;
		Vector3 right = camera.transform.right * (DIGIT_HEIGHT / 2f);
		Vector3 up = camera.transform.up * (DIGIT_HEIGHT / 2f);
		string digits = number.ToString();
		Vector3 origin = position - right * ((digits.Length - 1) * 1.5f + 1f) / 2f;
		for (int i = 0; i < digits.Length; i++)
		{
			Vector3 bottomLeft = origin + right * (i * 1.5f) - up;
			int segments = digits[i] == '-' ? 0x40 : DIGIT_SEGMENTS[digits[i] - '0'];
			Vector3 b = bottomLeft, br = b + right, m = b + up, mr = m + right, t = m + up, tr = t + right;
			if ((segments & 0x01) != 0) Gizmos.DrawLine(t, tr);
			if ((segments & 0x02) != 0) Gizmos.DrawLine(tr, mr);
			if ((segments & 0x04) != 0) Gizmos.DrawLine(mr, br);
			if ((segments & 0x08) != 0) Gizmos.DrawLine(b, br);
			if ((segments & 0x10) != 0) Gizmos.DrawLine(b, m);
			if ((segments & 0x20) != 0) Gizmos.DrawLine(m, t);
			if ((segments & 0x40) != 0) Gizmos.DrawLine(m, mr);
		}
	}
}
