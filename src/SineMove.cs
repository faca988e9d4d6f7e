/*
 * Radiate variant that triggers at 6.5 units and follows a half-sine path, going out to the target
 * offset and back to the start.
 */
using UnityEngine;

public class SineMove : Radiate
{
    public override void Init(ObstacleData obstacleData)
    {
        base.Init(obstacleData);
        _activeDistance = 6.5f;
    }

    protected override void UpdateMove(float dt)
    {
        _sine += _speed * dt * Mathf.PI;
        // Clamping at π makes sine rise to 1 and fall back to 0: at _speed 1 the outward leg takes
        // 0.5 seconds and the return another 0.5 seconds.
        _sine = Mathf.Clamp(_sine, 0f, Mathf.PI);
        _targetPos = new Vector3(_startPos.x + _distanceX * Mathf.Sin(_sine), _startPos.y + _distanceY * Mathf.Sin(_sine), _startPos.z);
        _pos = transform.localPosition;

        _pos = Vector3.Lerp(_pos, _targetPos, _speed * dt);
        transform.localPosition = _pos;
    }

    protected override void OnDrawGizmos()
    {
        Vector3 targetPoint = new Vector3(transform.localPosition.x + TargetX, transform.localPosition.y + TargetY, transform.localPosition.z);
        Vector3 target = targetPoint - transform.localPosition;
        DebugExtension.DrawArrow(transform.localPosition, target, Color.green);
        // The second arrow points back from the target to the start and shows the return leg.
        DebugExtension.DrawArrow(targetPoint, -target, Color.green);
    }
}
