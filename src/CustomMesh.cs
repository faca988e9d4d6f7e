/*
 * Editor-side holder of a CustomSequence whose keypoints are appended or removed by index. The
 * keypoint list is created on the first AddKeypoint, but the sequence itself must already be
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class CustomMesh : MonoBehaviour
{
	public Vector2 uvScale = new Vector2(1, 1);

	private List<Vector3> m_Vertices = new List<Vector3>();

	private List<int> m_Triangles = new List<int>();

	private List<Vector2> m_TexCoords = new List<Vector2>();

	private List<Vector2> m_Points = new List<Vector2> ();

    public CustomSequence sequence;

    public void AddKeypoint(Keypoint key) {
        if (sequence.keypoints == null) {
            sequence.keypoints = new List<Keypoint>();
        }

        sequence.keypoints.Add(key);
    }

    /// <summary>
    /// Looks up the keypoint at i and removes the first matching entry. An index outside the list
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public void DeleteKeypoint(int i) {
        sequence.keypoints.Remove(sequence.keypoints[i]);
    }
}
