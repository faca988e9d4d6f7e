/*
 * Serializable position and rotation pair, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class EntityData
{
    public Vector3 position;
    public Quaternion rotation;
}
