using UnityEngine;

/// <summary>
/// Moves the entity in a straight line to a local target position at a fixed speed, then calls
/// the completion callback once.
/// </summary>
public class Trajectory_Straight : Trajectory
{
    private float _speed;
    private Vector3 _targetLocalPos;

    public void SetData(float speed, Vector3 targetLocalPos)
    {
        _speed = speed;
        _targetLocalPos = targetLocalPos;
        isStart = true;
        isComplete = false;
    }

    public override void UpdateEx(float deltaTime)
    {
        if (!isStart || isComplete)
            return;

        Vector3 pos = _trans.LocalPos;
        Vector3 diff = _targetLocalPos - pos;
        float distance = (float)System.Math.Sqrt(diff.x * diff.x + diff.y * diff.y + diff.z * diff.z);
        float step = _speed * deltaTime;

        if (distance <= step)
        {
            _trans.LocalPos = _targetLocalPos;
            isComplete = true;
            if (null != _onComplete)
                _onComplete();
            return;
        }

        _trans.LocalPos = Vector3.Lerp(pos, _targetLocalPos, step / distance);
    }
}
