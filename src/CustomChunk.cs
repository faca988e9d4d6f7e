/*
 * Serializable layout for one track chunk: its bezier points, obstacle entries and item entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CustomChunk
{
    public string name = "Easy_01";

    public BezierMeshData bezierMeshData;
    public List<ObstacleData> obstacleDatas;
    public List<EntityData> itemDatas;

    public int PointCount
    {
        get
        {
            return bezierMeshData.points.Length;
        }
    }

    public float ChunkHeight
    {
        get
        {
            // Height is the y span from the first point to the last: points at y 0 and y 12 give
            // 12. The chunk needs at least one point.
            return bezierMeshData.points[PointCount - 1].y - bezierMeshData.points[0].y;
        }
    }
}
