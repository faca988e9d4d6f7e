// Stand-in for DebugExtension, an asset-store debug-drawing package: works out the lines of a box or
// an arrow and hands them to Debug.DrawLine.
using UnityEngine;

public static class DebugExtension
{
    public static void DrawBounds(Bounds bounds)
    {
        DrawBounds(bounds, Color.white);
    }

    /// <summary>
    /// Draws the box's twelve edges: each corner joined to the corners one axis away.
    /// </summary>
    public static void DrawBounds(Bounds bounds, Color color)
    {
        for (int corner = 0; corner < 8; corner++)
        {
            for (int axis = 1; axis < 8; axis <<= 1)
            {
                if ((corner & axis) == 0)
                {
                    Debug.DrawLine(Corner(bounds, corner), Corner(bounds, corner | axis), color);
                }
            }
        }
    }

    static Vector3 Corner(Bounds bounds, int corner)
    {
        return new Vector3((corner & 1) == 0 ? bounds.min.x : bounds.max.x,
                           (corner & 2) == 0 ? bounds.min.y : bounds.max.y,
                           (corner & 4) == 0 ? bounds.min.z : bounds.max.z);
    }

    /// <summary>
    /// A line along direction with a two-stroke head, each stroke a quarter of its length.
    /// </summary>
    public static void DrawArrow(Vector3 position, Vector3 direction, Color color)
    {
        Vector3 tip = position + direction;
        Debug.DrawLine(position, tip, color);
        Vector3 back = -direction * 0.25f;
        Debug.DrawLine(tip, tip + Quaternion.AngleAxis(20f, Vector3.forward) * back, color);
        Debug.DrawLine(tip, tip + Quaternion.AngleAxis(-20f, Vector3.forward) * back, color);
    }
}
