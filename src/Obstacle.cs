/*
 * Base class for pooled hazards. Init copies type, movement and target offsets from ObstacleData
 * and records the start position. The first player contact deactivates the obstacle, drops it from
 * ObjectManager and despawns it. Subclasses add motion in Tick using the shared _startPos, _sine
 * and _lost fields.
 */
using UnityEngine;
using PathologicalGames;

public class Obstacle : Entity
{
    [Header("Obstacle type")]
    [SerializeField] protected ObstacleType _type;
    [SerializeField] protected MovementType _movementType;

    /// <summary>
    /// _distanceX and _distanceY come from ObstacleData in Init; _speed is set only on the prefab.
    /// </summary>
    [SerializeField] protected float _distanceX;
    [SerializeField] protected float _distanceY;
    [SerializeField] protected float _speed;

    protected bool _active;
    /// <summary>
    /// _active gates the contact handler; _lost stays false until a subclass starts moving. Init
    /// resets both, along with _sine, so reused pool instances start fresh.
    /// </summary>
    protected bool _lost;

    protected Vector3 _pos;
    protected Vector3 _startPos;

    protected float _sine;

    public ObstacleType Type
    {
        get { return _type; }
    }

    public MovementType MoveType
    {
        get { return _movementType; }
    }

    public float TargetX
    {
        get { return _distanceX; }
    }

    public float TargetY
    {
        get { return _distanceY; }
    }

    public override void Die()
    {
    }

    public virtual void Init(ObstacleData obstacleData)
    {
        // Read first, so it captures the position ChunkManager set just before calling Init.
        _startPos = transform.localPosition;

        _type = obstacleData.obstacleType;
        _movementType = obstacleData.movementType;

        _distanceX = obstacleData.targetX;
        _distanceY = obstacleData.targetY;

        _active = true;
        _lost = false;

        _sine = 0f;
    }

    public override void Init(Vector3 pos)
    {

    }

    public override void Tick(float dt)
    {
    }

    protected override void OnCollider(Collider2D collision)
    {
        if (!_active)
        {
            return;
        }
        Debug.Log("OnCollider " + collision.tag);
        if (collision.CompareTag(Constant.TAG_PLAYER))
        {
            _active = false;
            Singleton<ObjectManager>.Instance.RemoveObstacle(this);
            ObjectFactory.Despawn(transform);
        }
    }

    protected override void OnReceiveDamage(float damage)
    {
    }
}
