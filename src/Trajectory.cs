/*
 * Base for path movers: Init stores the entity to move and a completion callback, alongside the
 * start and completion flags.
 */
using UnityEngine;

public abstract class Trajectory : IUpdateObject
{
    public bool IsStart { get { return isStart; } }

    public void Init(Entity trans, System.Action onComplete)
    {
        _trans = trans;
        _onComplete = onComplete;
    }

    protected Entity _trans;
    protected System.Action _onComplete;

    protected bool isStart = false;
    protected bool isComplete = false;
}
