/*
 * Wait objects for CoroutineRunner: each hook returns true while the coroutine must keep waiting
 * in that update phase and false once it may resume. The base class keeps waiting in the
 * FixedUpdate, LateUpdate and EndOfFrame phases by default and leaves each subclass to decide the
 * Update phase. The end-of-frame and fixed-update waits block in Update and release only in their
 * own phase. The animation, movement and timed waits override only Update, so they release only
 * during an Update pass.
 */
using UnityEngine;

//: 동작중인 에니매이션의 동작이 끝난 후 다음줄을 실행해준다. UnityWorker 전용
public class XWaitForAnimation : AYieldInstruction
{
    private float ratio;
    private AnimationState anim;
    private XWaitForAnimation() { }

    public XWaitForAnimation(AnimationState anim, float ratio)
    {
        this.anim = anim;
        this.ratio = ratio;

    }
    public override bool Unity_Update()
    {
        // Waits while the animation's normalizedTime is below ratio. For example, ratio 1 releases
        // once the clip has played through once, and float.Epsilon adds a tiny margin to the
        // comparison.
        bool enabled = anim.normalizedTime + float.Epsilon < ratio;
        if (!enabled) return false;
        return true;
    }
}

//: EndOfFrame 업데이트때 동작합니다.
public class XWaitForEndOfFrame : AYieldInstruction
{
    public XWaitForEndOfFrame() { }

    public override bool Unity_Update()
    {
        return true;
    }
    public override bool Unity_EndOfFrame()
    {
        return false;
    }
}


public class XWaitForFixedUpdate : AYieldInstruction
{
    public XWaitForFixedUpdate() { }

    public override bool Unity_Update()
    {
        return true;
    }

    public override bool Unity_Fixed_Update()
    {
        return false;
    }
}


//: 게임오브젝트의 움직임이 끝난 후 다이름줄을 실행해준다.
public class XWaitForMoveToPosition : AYieldInstruction
{
    private float smoothTime;
    private Transform objectToMove;
    private Vector3 targetPosition;
    private Vector3 velocity = Vector3.zero;

    private XWaitForMoveToPosition() { }

    public XWaitForMoveToPosition(float smoothTime, Transform objectToMove, Vector3 targetPosition)
    {
        this.smoothTime = smoothTime;
        this.objectToMove = objectToMove;
        this.targetPosition = targetPosition;

    }

    public override bool Unity_Update()
    {
        // Releases once the squared distance is at most 0.0001, i.e. within 0.01 units. Until
        // then, each Update pass moves the object one SmoothDamp step, and velocity is kept
        // between calls for the damping.
        bool enabled = (objectToMove.position - targetPosition).sqrMagnitude > 0.0001f;
        if (!enabled) return false;

        objectToMove.position = Vector3.SmoothDamp (objectToMove.position, targetPosition, ref velocity, smoothTime);

        return true;
    }
}

/// <summary>
/// 지정된 초만큼 대기
/// </summary>
public class XWaitForSeconds : AYieldInstruction
{
    private bool ignoreTimeScale;
    private float sec;
    private float secBefore;

    /// <summary>
    /// With this constructor sec and secBefore stay 0, so the first Update check releases at once.
    /// </summary>
    public XWaitForSeconds() { }

    public XWaitForSeconds(float sec)
    {
        ignoreTimeScale = false;
        this.sec = sec;

        // Time is counted from construction, not from the first update, using real time that
        // ignores pauses of the game clock.
        secBefore = UnityEngine.Time.realtimeSinceStartup;
    }

    public XWaitForSeconds(float sec, bool ignoreTimeScale)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        this.sec = sec;

        secBefore = UnityEngine.Time.realtimeSinceStartup;
    }

    public override bool Unity_Update()
    {
        float t = UnityEngine.Time.realtimeSinceStartup - secBefore;
        if(ignoreTimeScale)
        {
            bool enabled = sec > t;
            if (!enabled) return false;
        }
        else
        {
            // Real elapsed time is scaled by the current timeScale. For example, with sec 2 and
            // timeScale 0.5 the wait lasts 4 real seconds, and with timeScale 0 it never releases.
            bool enabled = sec > t * UnityEngine.Time.timeScale;
            if (!enabled) return false;
        }

        return true;
    }
}
/// <summary>
/// 코루틴 중지함수의 대기객체입니다. 
/// UnityWork에서 사용합니다.
/// </summary>
public abstract class AYieldInstruction
{
    public abstract bool Unity_Update();
    public virtual bool Unity_Fixed_Update() { return true; }
    public virtual bool Unity_Late_Update() { return true; }
    public virtual bool Unity_EndOfFrame() { return true; }
}
