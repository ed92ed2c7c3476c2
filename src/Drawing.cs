/*
 * Draws 2D lines with the immediate-mode GUI, so calls belong in OnGUI. The overloads fill in
 * GUI.contentColor and a width of 1. The camera overloads project world points into GUI
 * coordinates, and the Rect overloads draw the rectangle's diagonal. All of them end in the
 * Vector2 version, which stretches a 1x1 white texture into a rotated strip.
 */
using UnityEngine;

public class Drawing {
    /// <summary>
    /// The texture is created on first use and shared by every call; its white pixel lets GUI.color
    /// tint it to any colour.
    /// </summary>
    public static Texture2D lineTex;
    // Some overloads... whatever default values you need:
    public static void DrawLine(Camera cam, Vector3 pointA, Vector3 pointB) {
        DrawLine(cam, pointA, pointB, GUI.contentColor, 1.0f);
    }
    public static void DrawLine(Camera cam, Vector3 pointA, Vector3 pointB, Color color) {
        DrawLine(cam, pointA, pointB, color, 1.0f);
    }
    public static void DrawLine(Camera cam, Vector3 pointA, Vector3 pointB, float width) {
        DrawLine(cam, pointA, pointB, GUI.contentColor, width);
    }
    public static void DrawLine(Camera cam, Vector3 pointA, Vector3 pointB, Color color, float width) {
        // Make some Vector2's to define screen positions:
        Vector2 pointA2 = Vector2.zero;
        pointA2.x = cam.WorldToScreenPoint(pointA).x;
        // Screen points start at the bottom left and GUI points at the top left, so y is flipped:
        // on an 800-pixel screen, screen y 100 becomes GUI y 700.
        pointA2.y = Screen.height - cam.WorldToScreenPoint(pointA).y;
        Vector2 pointB2 = Vector2.zero;
        pointB2.x = cam.WorldToScreenPoint(pointB).x;
        pointB2.y = Screen.height - cam.WorldToScreenPoint(pointB).y;

        DrawLine(pointA2, pointB2, color, width);
    }
    // Rect parameter overloads:
    public static void DrawLine(Rect rect) {
        DrawLine(rect, GUI.contentColor, 1.0f);
    }
    public static void DrawLine(Rect rect, Color color) {
        DrawLine(rect, color, 1.0f);
    }
    public static void DrawLine(Rect rect, float width) {
        DrawLine(rect, GUI.contentColor, width);
    }
    public static void DrawLine(Rect rect, Color color, float width) {
        // A rect at (10, 20) of size 30 by 40 draws a line from (10, 20) to (40, 60).
        DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
    }
    // The real one with straight Vector2's
    public static void DrawLine(Vector2 pointA, Vector2 pointB) {
        DrawLine(pointA, pointB, GUI.contentColor, 1.0f);
    }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) {
        DrawLine(pointA, pointB, color, 1.0f);
    }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) {
        DrawLine(pointA, pointB, GUI.contentColor, width);
    }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width) {
        // Coordinates are truncated to whole pixels before the angle and length are taken.
        pointA.x = (int)pointA.x;
        pointA.y = (int)pointA.y;
        pointB.x = (int)pointB.x;
        pointB.y = (int)pointB.y;
        // If lineTex has been garbage collected, recreate it:
        if (!lineTex) { lineTex = new Texture2D(1, 1); lineTex.SetPixel(0, 0, Color.white); lineTex.Apply(); }

        // Save the previously selected color & matrix
        Color savedColor = GUI.color;
        // RotateAroundPivot changes GUI.matrix, so the saved matrix is restored afterwards to keep
        // later GUI drawing unrotated.
        Matrix4x4 savedMatrix = GUI.matrix;

        // Set color to draw line with
        GUI.color = color;
        // Rotate around the start point
        float angle = Mathf.Atan2(pointB.y - pointA.y, pointB.x - pointA.x) * 180 / Mathf.PI;
        // From (0, 0) to (10, 10) the angle is 45 degrees and the length is about 14.14. Because
        // GUI y points down, the strip turns toward the lower right.
        float length = (pointA - pointB).magnitude;
        GUIUtility.RotateAroundPivot(angle, pointA);
        // Draw line:
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, length, width), lineTex);

        // Restore previous matrix & color:
        GUI.matrix = savedMatrix;
        GUI.color = savedColor;
    }
}
