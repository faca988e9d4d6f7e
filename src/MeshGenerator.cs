/*
 * Builds one terrain chunk from TerrainManager keypoints startIndex to endIndex, inclusive. They
 * are sampled into a strip mesh of top and bottom vertices meshHeight apart, with two triangles
 * per pair of columns, and the top edge lowered by colliderOffset becomes the edge collider.
 * Setting lastMesh marks this generator as holding the newest chunk, and TerrainManager reads that
 * flag to hand out its other generator next.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer), typeof(EdgeCollider2D))]
public class MeshGenerator : MonoBehaviour 
{
	public Vector2 uvScale = new Vector2(1, 1);

	private List<Vector3> m_Vertices = new List<Vector3>();

	private List<int> m_Triangles = new List<int>();

	private List<Vector2> m_TexCoords = new List<Vector2>();

	private List<Vector2> m_Points = new List<Vector2> ();

	public bool lastMesh = false;

	private void Start() {
    }

    public void ChangeMat(Material newMat) {
        GetComponent<MeshRenderer>().material = newMat;
    }

	public void DrawMesh(int startIndex, int endIndex)
	{
        lastMesh = true;

        float meshHeight = Singleton<TerrainManager>.Instance.meshHeight;

		m_Triangles.Clear();
		m_Vertices.Clear();
		m_TexCoords.Clear();

        m_Points.Clear ();

        for (int i = startIndex; i <= endIndex; i++)
        {
            Keypoint keypoint = Singleton<TerrainManager>.Instance.keypoints[i];

            float width = keypoint.width;
            float height = keypoint.height;           
            float vertexSegment = keypoint.vertexSegment;

            // Example: width 1 and vertexSegment 0.3 give 4 sampled columns at 0, 0.3, 0.6 and 0.9
            // past the start. The closing column adds one more at 1.0.
            int vertexCount = Mathf.CeilToInt(width/vertexSegment);

            float startX = keypoint.startPoint.x;
            float startY = keypoint.startPoint.y;

            float x = 0, y = 0, colliderY = 0;

            for (int vertex = 0; vertex < vertexCount; vertex++)
            {
                x = startX + (vertex * vertexSegment);
                y = Utilities.EaseCurve(keypoint.shape, startY, height, vertex, vertexCount);

                colliderY = y;

                m_Vertices.Add(new Vector3(x, y, 0));
                // u is world x over uvScale.x, so the texture tiles every uvScale.x units and
                // lines up across chunks. v is 0 on the top edge and 1 on the bottom edge.
                m_TexCoords.Add(new Vector2(x / uvScale.x, 0));

                m_Vertices.Add(new Vector3(x, y - meshHeight, 0));
                m_TexCoords.Add(new Vector2(x / uvScale.x, 1));

                m_Points.Add (new Vector2(x, colliderY - Singleton<TerrainManager>.Instance.colliderOffset));
            }

            x = startX + width;
            y = Utilities.EaseCurve(keypoint.shape, startY, height, vertexCount, vertexCount);

            m_Vertices.Add(new Vector3(x, y, 0));
            m_TexCoords.Add(new Vector2(x / uvScale.x, 0));

            m_Vertices.Add(new Vector3(x, y - meshHeight, 0));
            m_TexCoords.Add(new Vector2(x / uvScale.x, 1));

            m_Points.Add (new Vector2(x, y - Singleton<TerrainManager>.Instance.colliderOffset));

            // Ends up holding the top end of keypoint endIndex. TerrainManager.Update compares
            // this with the camera to decide when to draw the next chunk.
            Singleton<TerrainManager>.Instance.lastGenerateVertex = new Vector3(x, y, 0);
        }

		// Each column is a top/bottom pair, so i, i+1 and i+2, i+3 are adjacent columns. Stopping
		// at Count - 3 keeps i+3 in range.
		for (int i = 0; i < m_Vertices.Count - 3; i+=2)
		{
			m_Triangles.Add(i);//I
			m_Triangles.Add(i + 2);//II
			m_Triangles.Add(i + 1);//III
			m_Triangles.Add(i + 1);//III
			m_Triangles.Add(i + 2);//IV
			m_Triangles.Add(i + 3);//V
		}

		Mesh m = GetComponent<MeshFilter>().mesh;
		m.Clear();
		m.vertices = m_Vertices.ToArray();
		m.triangles = m_Triangles.ToArray();
		m.uv = m_TexCoords.ToArray();
		m.RecalculateNormals();

        GenerateMeshCollider();
    }

	void GenerateMeshCollider()
	{
		GetComponent<EdgeCollider2D>().points = m_Points.ToArray();
	}
}
