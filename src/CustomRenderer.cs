/*
 * Builds a preview strip mesh and an edge collider from the CustomSequence of a CustomMesh on the
 * same object. Each keypoint is sampled along its width into columns, each made of a top vertex on
 * the curve and a bottom vertex meshHeight lower. Adjacent columns are joined by two triangles,
 * and the top edge, lowered by groundOffset, becomes the collider path.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer), typeof(EdgeCollider2D))]
public class CustomRenderer : MonoBehaviour 
{
    private CustomMesh customMesh;

	public Vector2 uvScale = new Vector2(1, 1);

    public float meshHeight = 5f;

    public float groundOffset = 0.5f;

	private List<Vector3> m_Vertices = new List<Vector3>();

	private List<int> m_Triangles = new List<int>();

	private List<Vector2> m_TexCoords = new List<Vector2>();

	private List<Vector2> m_Points = new List<Vector2> ();

    public void DrawMesh()
    {
        customMesh = GetComponent<CustomMesh>();

        // An empty keypoint list returns before anything is cleared, so the previous mesh and
        // collider stay as they were.
        if (customMesh.sequence.keypoints.Count == 0) {
            return;
        }

        CustomSequence sequence = customMesh.sequence;

		m_Triangles.Clear();
		m_Vertices.Clear();
		m_TexCoords.Clear();
        m_Points.Clear ();

        float xOffset = customMesh.transform.position.x;

        float width = 0f;

        for (int i = 0; i < customMesh.sequence.keypoints.Count; i++)
        {
            Keypoint keypoint = sequence.keypoints[i];

            float keypointWidth = keypoint.width;
            float height = keypoint.height;           
            float vertexSegment = keypoint.vertexSegment;

            // Example: width 1 with vertexSegment 0.3 gives CeilToInt(3.33) = 4 sampled columns at
            // offsets 0, 0.3, 0.6 and 0.9. The closing column below adds one more at 1.0.
            int vertexCount = Mathf.CeilToInt(keypointWidth / vertexSegment);

            float startX = keypoint.startPoint.x;
            float startY = keypoint.startPoint.y;

            float x = 0, y = 0, colliderY = 0;

            for (int vertex = 0; vertex < vertexCount; vertex++)
            {
                x = startX + (vertex * vertexSegment);
                y = Utilities.EaseCurve(keypoint.shape, startY, height, vertex, vertexCount);

                colliderY = y;

                m_Vertices.Add(new Vector3(x, y, 0));
                // The u coordinate is world x divided by uvScale.x, so the texture repeats every
                // uvScale.x units. The v coordinate is 0 on the top edge and 1 on the bottom edge.
                m_TexCoords.Add(new Vector2(x / uvScale.x, 0));

                m_Vertices.Add(new Vector3(x, y - meshHeight, 0));
                m_TexCoords.Add(new Vector2(x / uvScale.x, 1));

                m_Points.Add (new Vector2(x, colliderY - groundOffset));
            }

            // Puts the last column exactly at the keypoint's end, because the sampled columns stop
            // short of it whenever width is not a whole multiple of vertexSegment.
            x = startX + keypointWidth;
            y = Utilities.EaseCurve(keypoint.shape, startY, height, vertexCount, vertexCount);

            m_Vertices.Add(new Vector3(x, y, 0));
            m_TexCoords.Add(new Vector2(x / uvScale.x, 0));

            m_Vertices.Add(new Vector3(x, y - meshHeight, 0));
            m_TexCoords.Add(new Vector2(x / uvScale.x, 1));

            m_Points.Add (new Vector2(x, y - groundOffset));

            width += keypoint.width;
        }

		// Vertices come in top/bottom pairs, so i, i+1 form one column and i+2, i+3 the next.
		// Stopping at Count - 3 keeps i+3 in range.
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

    public float GetTerrainHeight(Keypoint keypoint, float position) {

        if (keypoint.width == 0) {
            return 0;
        }

        return Utilities.EaseCurve(keypoint.shape, keypoint.startPoint.y, keypoint.height, position - keypoint.start, keypoint.width);
    }
}
