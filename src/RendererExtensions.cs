/*
 * Tests whether a renderer's world bounds overlap the camera's view frustum, so occluded renderers
 * still count as visible.
 */
using UnityEngine;
 
public static class RendererExtensions {
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera) {
        var frustumPlanes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(frustumPlanes, renderer.bounds);
    }
}
