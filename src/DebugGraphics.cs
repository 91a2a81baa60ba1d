using UnityEngine;

public class DebugGraphics {

	private static int CIRCLE_SEGMENTS = 32;

	/// <summary>
	/// A horizontal circle made of line segments, seen in the editor's scene view.
	/// </summary>
	public static void DrawCircle(Vector3 center, float radius, Color color) {
		Vector3 previous = center + new Vector3(radius, 0, 0);
		for (int i = 1; i <= CIRCLE_SEGMENTS; i++) {
			float angle = i * 2 * Mathf.PI / CIRCLE_SEGMENTS;
			Vector3 next = center + new Vector3(Mathf.Cos(angle) * radius, 0, Mathf.Sin(angle) * radius);
			Debug.DrawLine(previous, next, color);
			previous = next;
		}
	}

	/// <summary>
	/// A text label at a world position in the editor; outside the editor nothing is drawn.
	/// </summary>
	public static void drawString(string text, Vector3 worldPos, Color color) {
#if UNITY_EDITOR
		GUIStyle style = new GUIStyle();
		style.normal.textColor = color;
		UnityEditor.Handles.Label(worldPos, text, style);
#endif
	}
}
