using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a side of the track from a cubic Bezier spline: a strip width wide on the outer side of
/// the curve, and, where the object has an EdgeCollider2D, a collider along the curve.
/// </summary>
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class BezierMesh : MonoBehaviour
{
    public float width = 1f;
    public int segmentsPerCurve = 10;

    protected Vector3[] _points = new Vector3[0];
    protected float _outerSide = -1f;

    public void SetData(Vector3[] points, int count)
    {
        _points = new Vector3[count];
        System.Array.Copy(points, _points, count);
        _outerSide = -1f;
    }

    /// <summary>
    /// Mirrors the curve in x, so the same data draws the other side of the track.
    /// </summary>
    public void Inverse()
    {
        for (int i = 0; i < _points.Length; i++)
        {
            _points[i].x = -_points[i].x;
        }
        _outerSide = -_outerSide;
    }

    static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        float u = 1f - t;
        return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
    }

    public void Draw()
    {
        List<Vector3> curve = new List<Vector3>();
        for (int i = 0; i + 3 < _points.Length; i += 3)
        {
            for (int s = (i == 0 ? 0 : 1); s <= segmentsPerCurve; s++)
            {
                curve.Add(GetPoint(_points[i], _points[i + 1], _points[i + 2], _points[i + 3], (float)s / segmentsPerCurve) - transform.position);
            }
        }

        Vector3[] vertices = new Vector3[curve.Count * 2];
        Vector2[] uv = new Vector2[curve.Count * 2];
        List<int> triangles = new List<int>();
        for (int i = 0; i < curve.Count; i++)
        {
            vertices[i * 2] = curve[i];
            vertices[i * 2 + 1] = curve[i] + Vector3.right * (_outerSide * width);
            uv[i * 2] = new Vector2(0f, i);
            uv[i * 2 + 1] = new Vector2(1f, i);
            if (i > 0)
            {
                triangles.AddRange(new int[] { i * 2 - 2, i * 2, i * 2 - 1, i * 2 - 1, i * 2, i * 2 + 1 });
            }
        }

        Mesh mesh = GetComponent<MeshFilter>().mesh;
        mesh.Clear();
        mesh.vertices = vertices;
        mesh.triangles = triangles.ToArray();
        mesh.uv = uv;
        mesh.RecalculateNormals();

        EdgeCollider2D edge = GetComponent<EdgeCollider2D>();
        if (edge != null)
        {
            edge.points = curve.ConvertAll(p => (Vector2)p).ToArray();
        }
    }
}
