/*
 * Obstacle that stays still until the player comes within _activeDistance below it. It then eases
 * from _startPos toward _startPos plus the target offset along a quarter-sine path and stops
 * there.
 */
using UnityEngine;

public class Radiate : Obstacle
{
    protected float _activeDistance;
    protected Vector3 _targetPos;

    public override void Init(ObstacleData obstacleData)
    {
        base.Init(obstacleData);

        _activeDistance = 5.5f;
    }

    public override void Tick(float dt)
    {
        base.Tick(dt);
        // Once set, _lost stays true, so the obstacle keeps moving even if the player falls back.
        if (!_lost && transform.position.y < Singleton<Player>.Instance.PositionY + _activeDistance)
        {
            _lost = true;
        }

        if (!_lost)
        {
            return;
        }

        UpdateMove(dt);
    }

    protected virtual void UpdateMove(float dt)
    {
        _sine += _speed * dt * Mathf.PI;
        // The phase clamps at π/2, where sine reaches 1, so the target ends at the full offset; at
        // _speed 1 this takes 0.5 seconds.
        _sine = Mathf.Clamp(_sine, 0f, Mathf.PI / 2f);
        _targetPos = new Vector3(_startPos.x + _distanceX * Mathf.Sin(_sine), _startPos.y + _distanceY * Mathf.Sin(_sine), _startPos.z);
        _pos = transform.localPosition;

        // Lerp factor speed·dt chases the target, all in the parent's space.
        _pos = Vector3.Lerp(_pos, _targetPos, _speed * dt);
        transform.localPosition = _pos;
    }

    protected virtual void OnDrawGizmos()
    {
        Vector3 target = new Vector3(transform.localPosition.x + TargetX, transform.localPosition.y + TargetY, transform.localPosition.z);
        // Subtracting leaves just the offset (TargetX, TargetY), which serves as the arrow's
        // direction from the current position.
        target -= transform.localPosition;
        DebugExtension.DrawArrow(transform.localPosition, target, Color.red);
    }
}
