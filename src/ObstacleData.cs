/*
 * Serialized spawn entry for one obstacle; it adds type, movement kind and target offsets to the
 * entity data.
 */
using UnityEngine;

[System.Serializable]
public class ObstacleData : EntityData
{
    public ObstacleType obstacleType;
    public MovementType movementType;
    public float targetX;
    public float targetY;
}
