using UnityEngine;

/// <summary>
/// Throws the entity along an arc to a local target position: x and z move at the given speed,
/// y follows the gravity (negative is down). Calls the completion callback once on landing.
/// </summary>
public class Trajectory_Parabola : Trajectory
{
    private Vector3 _startLocalPos;
    private Vector3 _targetLocalPos;
    private float _gravity;
    private float _velocityY;
    private float _duration;
    private float _time;

    public void SetData(float speed, float gravity, Vector3 targetLocalPos)
    {
        _startLocalPos = _trans.LocalPos;
        _targetLocalPos = targetLocalPos;
        _gravity = gravity;
        _time = 0f;

        // The flight time comes from the horizontal distance; the starting upward speed then
        // makes y land on the target at that time.
        float distance = Mathf.Abs(targetLocalPos.x - _startLocalPos.x);
        _duration = speed > 0f ? distance / speed : 0f;
        _velocityY = _duration > 0f ? (targetLocalPos.y - _startLocalPos.y - 0.5f * gravity * _duration * _duration) / _duration : 0f;

        isStart = true;
        isComplete = false;
    }

    public override void UpdateEx(float deltaTime)
    {
        if (!isStart || isComplete)
            return;

        _time += deltaTime;
        if (_time >= _duration)
        {
            _trans.LocalPos = _targetLocalPos;
            isComplete = true;
            if (null != _onComplete)
                _onComplete();
            return;
        }

        float ratio = _time / _duration;
        Vector3 pos = Vector3.Lerp(_startLocalPos, _targetLocalPos, ratio);
        pos.y = _startLocalPos.y + _velocityY * _time + 0.5f * _gravity * _time * _time;
        _trans.LocalPos = pos;
    }
}
