using UnityEngine;

/// <summary>
/// A cubic Bezier spline: 1 + 3n points, each curve sharing its first point with the last one.
/// </summary>
[System.Serializable]
public class BezierMeshData
{
    public Vector3[] points;
}
