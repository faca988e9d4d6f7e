// Stand-in for DebugExtension, an asset-store debug-drawing package: nothing draws here, so its box
// and arrow take their arguments and draw nothing.
using UnityEngine;

public static class DebugExtension
{
    public static void DrawBounds(Bounds bounds, Color color = default)
    {
    }

    public static void DrawArrow(Vector3 position, Vector3 direction, Color color)
    {
    }
}
