/*
 * Draws a line in immediate-mode GUI by scaling and rotating a 1x1 texture through GUI.matrix. The
 * overloads fill in GUI.contentColor and a width of 1, and a Rect becomes its diagonal.
 */
using UnityEngine;

//ref:http://docs.unity.cn/Documentation/ScriptReference/Example-DrawLine.html
public class Drawing
{
    public static Texture2D lineTex;

    public static void DrawLine(Rect rect) { DrawLine (rect, GUI.contentColor, 1f); }
    public static void DrawLine(Rect rect, Color color) { DrawLine (rect, color, 1f); }
    public static void DrawLine(Rect rect, float width) { DrawLine (rect, GUI.contentColor, width); }
    /// <summary>
    /// For the rect (10,20,30,40) the line runs from (10,20) to (40,60).
    /// </summary>
    public static void DrawLine(Rect rect, Color color, float width) { DrawLine (new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y+rect.height), color, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB) { DrawLine (pointA, pointB, GUI.contentColor, 1f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) { DrawLine (pointA, pointB, color, 1f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) { DrawLine (pointA, pointB, GUI.contentColor, width); }

    // Note that this function is only meant to be called from OnGUI() functions.
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
    {
        // GUI.matrix and GUI.color are saved here and restored at the end so later GUI drawing is
        // unaffected.
        Matrix4x4 savedMatrix = GUI.matrix;

        // The texture is created on first use and reused by every later call.
        if (!lineTex) { lineTex = new Texture2D(1, 1); }

        Color savedColor = GUI.color;
        GUI.color = color;

        // Vector3.Angle is unsigned (0 to 180), so the sign comes from the y order: for A(0,10)
        // and B(10,0) the angle is 45 and becomes -45.
        float angle = Vector3.Angle(pointB -pointA, Vector2.right);

        if (pointA.y > pointB.y) { angle = -angle; }

        // Stretches the 1x1 square to line length by width around pointA, moved half a pixel down,
        // then rotates it about pointA; for A(0,0) and B(3,4) the square becomes 5 long.
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
        GUI.matrix = savedMatrix;
        GUI.color = savedColor;
    }
}
