/*
 * Holds a CustomSequence and either appends a keypoint, creating the list on first use, or removes
 * one by index. The sequence itself must already be assigned.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer), typeof(EdgeCollider2D))]
public class EasingMesh : MonoBehaviour
{
    public CustomSequence sequence;

    public void AddKeypoint(Keypoint key) {
        if (sequence.keypoints == null) {
            sequence.keypoints = new List<Keypoint>();
        }

        sequence.keypoints.Add(key);
    }

    public void DeleteKeypoint(int i) {
        sequence.keypoints.Remove(sequence.keypoints[i]);
    }
}
