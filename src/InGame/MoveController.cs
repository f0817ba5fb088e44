/*
 * Runs a battle unit's movement as a small state machine. MoveController holds one reusable Move
 * object per moving state, built in its constructor, and its public Move* and Stop calls switch
 * the active one through ChangeMoveState. Each enabled frame, UpdateEx forwards to the active
 * Move, which either steps Unit.LocalPos along _dir or, for AirBorne, leaves HOTween tweens to
 * move the unit; the unit's bounds are then recentered. Every move except Terror ends itself by
 * calling Unit.Move.Stop(), which sets the state to Stop and clears the active move. The
 * controller also owns the unit's lane: LineIndex, derived from DistID, and BasePosY, the lane
 * height that the moves use as their target y.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using ExcelData;

namespace InGame
{
    public class MoveController : AUnitBattleController
    {
        /// <summary>
        /// One instance per moving state, created once and re-initialized on each use. Stop has no
        /// entry, and ChangeMoveState returns before any lookup for it.
        /// </summary>
        private Dictionary<MoveState, Move> _stateDic = new Dictionary<MoveState, Move>();

        /// <summary>
        /// The active move, or null while stopped. UpdateEx, Pause and Resume forward only to it.
        /// </summary>
        private Move _currentMove;
        
        public MoveController(AUnitBattle unit) : base(unit)
        {
            _stateDic.Add(MoveState.AirBorne, new Move_AirBorne(Unit));
            _stateDic.Add(MoveState.Knockback, new Move_Knockback(Unit));
            _stateDic.Add(MoveState.Terror, new Move_Terror(Unit));
            _stateDic.Add(MoveState.ToPosUpDown, new Move_ToPosUpDown(Unit));
            _stateDic.Add(MoveState.ToTarget, new Move_ToTarget(Unit));
            _stateDic.Add(MoveState.Straight, new Move_Straight(Unit));
        }

        public MoveState MoveState { get; private set; }
        
        /// <summary>
        /// Lane height computed in SetLineIndex. Moves use it as their target y, and ToPosUpDown
        /// also uses it as its target z.
        /// </summary>
        public float BasePosY { get; private set; }

        public int LineIndex { get; private set; }
        
        /// <summary>
        /// Resets to stopped by clearing the active move directly, bypassing ChangeMoveState, so no
        /// tweens are killed and no stop event is sent.
        /// </summary>
        protected override void OnInitializeController()
        {
            Enabled = true;
            MoveState = MoveState.Stop;
            _currentMove = null;
        }

        /// <summary>
        /// True when the unit's z is within 1 unit of BasePosY. For example, BasePosY 3.0 and
        /// LocalPosZ 2.4 differ by 0.6, so this returns true.
        /// </summary>
        public bool IsLineOccupied()
        {
            return Mathf.Abs(BasePosY - Unit.LocalPosZ) < 1.0f;
        }

        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled)
            {
                return;
            }
            if (null != _currentMove)
            {
                _currentMove.UpdateEx(timeDelta);
            }
            // Runs every enabled frame, even with no active move, so the bounds also follow
            // positions set by SetPos or by airborne tweens.
            CalcBounds();
        }

        /// <summary>
        /// Disables both the controller update and the active move. For AirBorne this also pauses
        /// its tweens, which HOTween advances outside UpdateEx.
        /// </summary>
        public override void Pause()
        {
            Enabled = false;
            if (null != _currentMove)
            {
                _currentMove.Pause();
            }
        }

        public override void Resume()
        {
            Enabled = true;
            if (null != _currentMove)
            {
                _currentMove.Resume();
            }
        }

        public override void Destroy()
        {
        }
        

        /// <summary>
        /// 이동을 중단한다.
        /// </summary>
        public void Stop()
        {
            // Stopping while already stopped does nothing, so a duplicate Event_Move_Stop is never
            // sent.
            if (MoveState.Stop != MoveState)
            {
                if (Unit.EnableLog)
                {
                    Unit.Log(string.Format("Move Stop From{0}", MoveState));
                }
                // The old state is captured before ChangeMoveState overwrites it, so the event can
                // say which move ended.
                var oldMoveState = MoveState;
                ChangeMoveState(MoveState.Stop);
                Unit.SendStateEvent(CharacterEventType.Event_Move_Stop, oldMoveState);
            }
        }

        /// <summary>
        /// 지정된 위치로 즉시 이동한다.
        /// </summary>
        public void SetPos(Vector3 pos)
        {
            // Places the unit without touching the move state, so an active move continues from
            // the new position.
            Unit.LocalPos = pos;
        }

        /// <summary>
        /// The lane is recomputed first so that BasePosY is current. Then the unit is placed, any
        /// move is cleared and Event_Move_StartPos is sent.
        /// </summary>
        public void MoveToStartPos(Vector3 pos)
        {
            RecalcLineIndexFromSlotID();
            Unit.LocalPos = pos;
            // Because MoveState is already Stop at this point, the ChangeMoveState call below only
            // clears _currentMove.
            MoveState = MoveState.Stop;
            ChangeMoveState(MoveState.Stop);
            Unit.SendStateEvent(CharacterEventType.Event_Move_StartPos, null);
        }

        /// <summary>
        /// BasePosY comes from the map's line interval and the center height of the unit's side.
        /// The Left team uses LeftLineCenterY, and any other team uses RightLineCenterY.
        /// </summary>
        public void SetLineIndex(int lineIndex)
        {
            LineIndex = lineIndex;
            if (TeamType.Left == Unit.AllyTeam)
            {
                ResetBasePosY(BattleUtil.GetCenterAlignedPosY(LineIndex, Unit.RpgPlayer.BattleInfo.mapSetting.LineInterval,
                    Unit.RpgPlayer.BattleInfo.mapSetting.LeftLineCenterY));
            }
            else
            {
                ResetBasePosY(BattleUtil.GetCenterAlignedPosY(LineIndex, Unit.RpgPlayer.BattleInfo.mapSetting.LineInterval,
                    Unit.RpgPlayer.BattleInfo.mapSetting.RightLineCenterY));
            }
        }
        

        public void ResetBasePosY(float y)
        {
            BasePosY = y;
        }

        /// <summary>
        /// Spreads units over lanes by DistID modulo LineCount. For example, DistID 7 with 3 lines
        /// gives lane 1.
        /// </summary>
        public void RecalcLineIndexFromSlotID()
        {
            var index = Unit.Data.DistID % Unit.RpgPlayer.BattleInfo.mapSetting.LineCount;
            SetLineIndex(index);
        }
        /// <summary>
        /// Keeps the bound's bottom at the unit's feet by raising the center by the half height.
        /// For example, LocalPos (2,0,5) with extents.y 1.5 gives a center of (2,1.5,5).
        /// </summary>
        public  void CalcBounds()
        {
            Unit.Data.Bound.center = Unit.LocalPos + new Vector3(0, Unit.Data.Bound.extents.y);
        }

        /// <summary>
        /// The target keeps the current x and sets both y and z to BasePosY. The state is switched
        /// before Init because Init calls Stop at once when the unit is already there, and that
        /// Stop must win.
        /// </summary>
        public void MoveToPos_Line_UpDown()
        {
            var pos = Unit.LocalPos;
            pos.z = pos.y = BasePosY;
            ChangeMoveState(MoveState.ToPosUpDown);
            GetState<Move_ToPosUpDown>().Init(pos);
        }

        /// <summary>
        /// Straight's Init only aims, logs and sends the start event before returning true, so this
        /// call switches the state to Straight.
        /// </summary>
        public bool MoveStraight()
        {
            if (GetState<Move_Straight>().Init())
            {
                ChangeMoveState(MoveState.Straight);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Init runs before the state change. When Init refuses (null target, unit already close
        /// enough, or a stopped ally ahead), the current move and state are left as they were.
        /// </summary>
        public bool MoveToTarget(AUnitBattle unit)
        {
            if (GetState<Move_ToTarget>().Init(unit))
            {
                ChangeMoveState(MoveState.ToTarget);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Terror's Init returns true. That move never calls Stop itself, so only another
        /// controller call ends it.
        /// </summary>
        public bool MoveTerror()
        {
            if (GetState<Move_Terror>().Init())
            {
                ChangeMoveState(MoveState.Terror);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// 자동으로 위치가 정해진 상태에서 distance 만큼 왼쪽이나 오른쪽으로 이동한다.
        /// dir: 방향
        /// </summary>
        public void MoveKnockback(float distance, DirectionType dir)
        {
            // A knockback already in progress is neither restarted nor extended.
            if (MoveState != MoveState.Knockback)
            {
                ChangeMoveState(MoveState.Knockback);
                GetState<Move_Knockback>().Init(distance, dir);
            }
        }

        /// <summary>
        /// Null buff data logs an error and returns false. Otherwise the airborne starts with the
        /// setting id stored in the buff data.
        /// </summary>
        public bool MoveAirBorne(Data_BuffState buffStateData, DirectionType dir)
        {
            if (null == buffStateData)
            {
                ((AUnitBattle)Unit).Error(string.Format("MoveAirBorne buffStateData is null"));
                return false;
            }
            // An airborne already in progress is not restarted, and the call returns false.
            if (MoveState != MoveState.AirBorne)
            {
                ChangeMoveState(MoveState.AirBorne);
                return GetState<Move_AirBorne>().Init(buffStateData.Param_AirBorneActionSettingId, dir);
            }
            return false;
        }
        public bool MoveAirBorne(string airborneID, DirectionType dir)
        {
            if (MoveState != MoveState.AirBorne)
            {
                ChangeMoveState(MoveState.AirBorne);
                return GetState<Move_AirBorne>().Init(airborneID, dir);
            }
            return false;
        }

        /// <summary>
        /// Every state change passes through here. Leaving AirBorne kills its tweens, because they
        /// run outside UpdateEx and clearing _currentMove alone would not stop them.
        /// </summary>
        private void ChangeMoveState(MoveState state)
        {
            if (MoveState.AirBorne == MoveState && MoveState.AirBorne != state)
            {
                GetState<Move_AirBorne>().KillTweens();
            }
            _currentMove = null;
            MoveState = state;
            // Any state other than Stop must be a key in _stateDic, or the lookup below fails.
            if (MoveState.Stop == state)
            {
                return;
            }
            _currentMove = _stateDic[state];
        }

        /// <summary>
        /// Maps a Move subclass to the instance registered for its state. The new() constraint
        /// requires each subclass to have a parameterless constructor. A type not listed here
        /// yields null.
        /// </summary>
        private T GetState<T>() where T : Move, new()
        {
            if (typeof(T) == typeof(Move_ToPosUpDown))
            {
                return _stateDic[MoveState.ToPosUpDown] as T;
            }
            else if (typeof(T) == typeof(Move_ToTarget))
            {
                return _stateDic[MoveState.ToTarget] as T;
            }
            else if (typeof(T) == typeof(Move_AirBorne))
            {
                return _stateDic[MoveState.AirBorne] as T;
            }
            else if (typeof(T) == typeof(Move_Knockback))
            {
                return _stateDic[MoveState.Knockback] as T;
            }
            else if (typeof(T) == typeof(Move_Terror))
            {
                return _stateDic[MoveState.Terror] as T;
            }
            else if (typeof(T) == typeof(Move_Straight))
            {
                return _stateDic[MoveState.Straight] as T;
            }

            return default(T);
        }
    }

    //
    // Move 모듈. 
    // 불렀을 때 초기화해준다.
    //
    public abstract class Move : IUpdateObject
    {
        /// <summary>
        /// Assigned only in Move_ToTarget.Init and exposed through TargetUnit.
        /// </summary>
        protected AUnitBattle _targetUnit;
        protected AUnitBattle Unit;

        /// <summary>
        /// _targetPos is where a move heads. _dir is the direction UpdateMove steps along, and each
        /// Init normalizes it.
        /// </summary>
        protected Vector3 _targetPos = Vector3.zero;
        protected Vector3 _dir = Vector3.zero;

        /// <summary>
        /// Backs the subclasses' parameterless constructors, which GetState's new() constraint
        /// requires. Unit stays null when this constructor is used.
        /// </summary>
        public Move()
        {
        }

        public Move(AUnitBattle unit)
        {
            Unit = unit;
        }

        public AUnitBattle TargetUnit { get { return _targetUnit; } }

        public abstract void Pause();
        public abstract void Resume();

        /// <summary>
        /// Moves the unit by _dir * speed * timeDelta. For example, _dir (1,0,0) at speed 4 for
        /// 0.05 s moves it 0.2 along x. Nothing is clamped here, so each caller checks for
        /// overshoot itself.
        /// </summary>
        protected void UpdateMove(float timeDelta, float speed)
        {
            var moveLength = speed * timeDelta;
            var moveVec = _dir * moveLength;
            Unit.LocalPos += moveVec;
        }
    }

    public class Move_AirBorne : Move
    {
        /// <summary>
        /// Looked up in Init and read by PlayTween.
        /// </summary>
        private AirBorneActionSetting _setting;

        /// <summary>
        /// Each tweener is null until created and again after KillTweens. Pause and Resume skip the
        /// null ones.
        /// </summary>
        private Tweener _scaleTweener;
        private Tweener _moveTweener1;
        private Tweener _moveTweener2;
        private Tweener _rotTweener;

        public Move_AirBorne()
            : base()
        {
        }

        public Move_AirBorne(AUnitBattle unit)
            : base(unit)
        {
        }

        /// <summary>
        /// Finds the setting by ID in the const data. An unknown id logs an error and returns false
        /// without starting any tween.
        /// </summary>
        public bool Init(string airBorneSettingID, DirectionType dir)
        {
            _setting =
                Utility.Singleton<GameConstData>.Instance.AirBorneActionSettingData.Find(data => data.ID == airBorneSettingID);

            if (_setting == null)
            {
                Unit.Error(string.Format("Move_AirBorne Cant Find ActionSetting id ={0}", airBorneSettingID));
                return false;
            }

            if (Unit.EnableLog)
            {
                Unit.Log(string.Format("->[Move] Move_AirBorneThrow"));
            }

            PlayTween(dir);
            return true;
        }
        /// <summary>
        /// Creates up to four tweens that share one duration. Of those created, the first in the
        /// order Y move, scale, rotation gets OnFirstStepComplete, and that callback ends the
        /// airborne. If PosTarget is zero, ScaleTarget is one and Rotate is 0, nothing is tweened
        /// and nothing here ends the move.
        /// </summary>
        private void PlayTween(DirectionType dir)
        {
            var usedfirstStep = false;

            // Clears tweens left from an earlier airborne so two sets never drive the unit at
            // once.
            KillTweens();

            var targetPos = Unit.LocalPos;
            // PosTarget.x is mirrored by direction. From x 5 with PosTarget (2,3), Left aims at x
            // 3 and Right at x 7; y rises by 3 either way.
            if (DirectionType.Left == dir)
            {
                targetPos.x -= _setting.PosTarget.x;
            }
            else
            {
                targetPos.x += _setting.PosTarget.x;
            }
            targetPos.y += _setting.PosTarget.y;

            if (Vector2.zero != _setting.PosTarget)
            {
                // X and Y get separate tweeners so that each axis can follow its own easing curve.
                var p1 = new TweenParms();
                p1.Prop("LocalPosX", targetPos.x);
                p1.Ease(_setting.PosCurveX);

                _moveTweener1 = HOTween.To(Unit, _setting.duration, p1);

                var p2 = new TweenParms();
                p2.Prop("LocalPosY", targetPos.y);
                p2.Ease(_setting.PosCurveY);
                if (usedfirstStep == false)
                {
                    usedfirstStep = true;
                    p2.OnComplete(OnFirstStepComplete);
                }
                _moveTweener2 = HOTween.To(Unit, _setting.duration, p2);
            }

            if (Vector3.one != _setting.ScaleTarget &&
                null != Unit.ModelObject)
            {
                // Scale, and rotation below, are reset to neutral before tweening, so each
                // airborne starts from the same pose.
                Unit.ModelObject.transform.localScale = Vector3.one;
                var p3 = new TweenParms();
                p3.Prop("localScale", _setting.ScaleTarget);
                p3.Ease(_setting.ScaleCurve);
                if (usedfirstStep == false)
                {
                    usedfirstStep = true;
                    p3.OnComplete(OnFirstStepComplete);
                }
                _scaleTweener = HOTween.To(Unit.ModelObject.transform, _setting.duration, p3);
            }

            if (0f != _setting.Rotate)
            {
                Unit.RotRootObject.transform.rotation = Quaternion.identity;
                var p4 = new TweenParms();
                p4.Prop("localEulerAngles", new Vector3(0, 0, _setting.Rotate));
                p4.Ease(_setting.RotateCurve);
                if (usedfirstStep == false)
                {
                    usedfirstStep = true;
                    p4.OnComplete(OnFirstStepComplete);
                }
                _rotTweener = HOTween.To(Unit.RotRootObject.transform, _setting.duration, p4);
            }

            // Sets Enabled and calls Play on each tween that was created.
            Resume();
        }

        /// <summary>
        /// Killed tweens never finish, so a move that starts after them is not stopped by them.
        /// </summary>
        public void KillTweens()
        {
            if (null != _scaleTweener) _scaleTweener.Kill();
            if (null != _moveTweener1) _moveTweener1.Kill();
            if (null != _moveTweener2) _moveTweener2.Kill();
            if (null != _rotTweener) _rotTweener.Kill();
            _scaleTweener = _moveTweener1 = _moveTweener2 = _rotTweener = null;
        }

        /// <summary>
        /// Returns early if the unit or its model is gone when the tween ends. Otherwise it
        /// restores scale and rotation, and Stop() leaves AirBorne, which kills the remaining
        /// tweens.
        /// </summary>
        private void OnFirstStepComplete(TweenEvent e)
        {
            if (null == this || Unit == null || null == Unit.ModelObject)
                return;
            Unit.ModelObject.transform.localScale = Vector3.one;
            Unit.RotRootObject.transform.rotation = Quaternion.identity;
            Unit.Move.Stop();
        }
        /// <summary>
        /// All airborne motion comes from the tweens, so the per-frame update has nothing to do.
        /// </summary>
        public override void UpdateEx(float timeDelta)
        {
        }

        /// <summary>
        /// The tweens are paused directly because HOTween advances them independently of UpdateEx.
        /// </summary>
        public override void Pause()
        {
            Enabled = false;
            if (null != _scaleTweener) _scaleTweener.Pause();
            if (null != _moveTweener1) _moveTweener1.Pause();
            if (null != _moveTweener2) _moveTweener2.Pause();
            if (null != _rotTweener) _rotTweener.Pause();
        }

        public override void Resume()
        {
            Enabled = true;
            if (null != _scaleTweener) _scaleTweener.Play();
            if (null != _moveTweener1) _moveTweener1.Play();
            if (null != _moveTweener2) _moveTweener2.Play();
            if (null != _rotTweener) _rotTweener.Play();
        }
    }

    public class Move_Knockback : Move
    {
        private float speed;
        public Move_Knockback()
            : base()
        {
        }

        public Move_Knockback(AUnitBattle unit)
            : base(unit)
        {
        }

        /// <summary>
        /// Aims distance units along x from the current position, negated for Left. The speed is
        /// re-read from the common settings on each knockback.
        /// </summary>
        public void Init(float distance, DirectionType dir)
        {
            speed = Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Move_KnockbackSpeed;

            if (Unit.EnableLog)
            {
                Unit.Log(string.Format("->[Move] Move MoveKnockback {0}", distance));
            }

            if (DirectionType.Left == dir)
            {
                distance = -distance;
            }

            var pos = Unit.LocalPos;
            pos.x += distance;
            _targetPos = pos;

            // Only the sign matters: _dir is (-1,0,0) or (1,0,0), so a knockback never changes y
            // or z.
            _dir.x = DirectionType.Left == dir ? -1 : 1;
            _dir.y = 0;
            _dir.z = 0;
            _dir.Normalize();
        }

        /// <summary>
        /// Moves first, then stops once the remaining x has the opposite sign to _dir. From x 0
        /// with distance 2, speed 10 and 0.1 s frames: x 1, then x 2 (remainder 0, continues), then
        /// x 3 (remainder -1, stops). The unit can therefore end one step past the target.
        /// </summary>
        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled) return;

            UpdateMove(timeDelta, speed);

            var newDir = _targetPos - Unit.LocalPos;
            if (_dir.x < 0.0f && newDir.x > 0.0f || _dir.x > 0.0f && newDir.x < 0.0f)
            {
                Unit.Move.Stop();
            }
        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }
    }

    public class Move_Straight : Move
    {
        public Move_Straight()
            : base()
        {
        }

        public Move_Straight(AUnitBattle unit)
            : base(unit)
        {
        }

        /// <summary>
        /// Aims 1000 units ahead along the unit's facing, at lane height. The event carries _dir.x,
        /// whose sign gives left or right.
        /// </summary>
        public bool Init()
        {
            if (Unit.EnableLog)
            {
                Unit.Log(string.Format("->[Move] Move_Straight"));
            }

            RecalcTargetPos();
            _dir = _targetPos - Unit.LocalPos;
            _dir.Normalize();

            Unit.SendStateEvent(CharacterEventType.Event_MoveToTarget_Start, _dir.x);
            return true;
        }

        /// <summary>
        /// Non-event units first hand over to BattleUtil.CheckTargetAndMoveTo and return when it
        /// reports true. Once the unit has a target, the walk stops. Otherwise the unit steps at
        /// the speed from BattleFormula.CalckMoveSpeed.
        /// </summary>
        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled) return;

            if (!Unit.Data.IsEventUnit)
            {
                if (BattleUtil.CheckTargetAndMoveTo(Unit))
                    return;
            }

            if (Unit.Target.TargetUnit != null)
            {
                Unit.Move.Stop();
                return;
            }
            RecalcTargetPos();

            // The target is re-projected ahead of the current position each frame, so newDir.x
            // changes sign only when the unit's facing turns around, and that ends the walk.
            var newDir = _targetPos - Unit.LocalPos;
            if (_dir.x < 0.0f && newDir.x > 0.0f ||
                _dir.x > 0.0f && newDir.x < 0.0f ||
                _dir.z < 0.0f && newDir.z > 0.0f ||
                _dir.z > 0.0f && newDir.z < 0.0f)
            {
                if (Unit.EnableLog)
                {
                    Unit.Log(string.Format("->[Move] MoveToTarget {0}, Stop(), move direction changed", _targetUnit.Data.ID));
                }

                Unit.Move.Stop();
                return;
            }

            var speed = BattleFormula.CalckMoveSpeed(Unit);

            UpdateMove(timeDelta, speed);
        }

        private void RecalcTargetPos()
        {
            _targetPos.x = Unit.LocalPosX;
            if (DirectionType.Right == Unit.Direction.DirectionType)
            {
                _targetPos.x += 1000;
            }
            else
            {
                _targetPos.x -= 1000;
            }
            _targetPos.y = Unit.Move.BasePosY;
            _targetPos.z = Unit.LocalPosZ;
        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }
    }

    public class Move_Terror : Move
    {
        private float speed;
        public Move_Terror()
            : base()
        {
        }

        public Move_Terror(AUnitBattle unit)
            : base(unit)
        {
        }

        /// <summary>
        /// The speed is computed once here. The unit runs 1000 units toward its own team's side:
        /// negative x for the Left team, positive x otherwise.
        /// </summary>
        public bool Init()
        {
            speed = BattleFormula.CalckMoveSpeed(Unit);

            if (Unit.EnableLog)
            {
                Unit.Log(string.Format("->[Move] Move Move_Terror"));
            }

            var pos = Unit.LocalPos;
            if (TeamType.Left == Unit.AllyTeam)
            {
                pos.x -= 1000;
            }
            else
            {
                pos.x += 1000;
            }
            _targetPos = pos;

            _dir.x = TeamType.Left == Unit.AllyTeam ? -1 : 1;
            _dir.y = 0;
            _dir.z = 0;
            _dir.Normalize();

            Unit.SendStateEvent(CharacterEventType.Event_MoveToTarget_Start, _dir.x);
            return true;
        }

        /// <summary>
        /// After passing the target the speed drops to 0, so the unit stands still while the state
        /// stays Terror.
        /// </summary>
        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled) return;

            UpdateMove(timeDelta, speed);
            
            var newDir = _targetPos - Unit.LocalPos;
            if (_dir.x < 0.0f && newDir.x > 0.0f || _dir.x > 0.0f && newDir.x < 0.0f)
            {
                speed = 0;
            }
        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }
    }

    public class Move_ToPosUpDown : Move
    {
        private float _moveToPosSpeed;

        public Move_ToPosUpDown()
            : base()
        {
        }

        public Move_ToPosUpDown(AUnitBattle unit)
            : base(unit)
        {
        }

        /// <summary>
        /// The target's y and z are forced to BasePosY. When the unit already sits exactly at pos,
        /// the move stops at once, which is why the controller switches state before calling Init.
        /// </summary>
        public void Init(Vector3 pos)
        {
            if (Unit.EnableLog)
            {
                Unit.Log(string.Format("->[Move] Move Move_ToPosUpDown {0}", pos));
            }
            _targetPos = pos;
            _targetPos.y = Unit.Move.BasePosY;
            _targetPos.z = Unit.Move.BasePosY;
            _dir = pos - Unit.LocalPos;
            if (_dir == Vector3.zero)
            {
                Unit.Move.Stop();
                return;
            }
            _dir.Normalize();
            _moveToPosSpeed = Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Move_LineUpDownSpeed;

            Unit.SendStateEvent(CharacterEventType.Event_MoveToTarget_Start, _dir.x);
        }

        /// <summary>
        /// Stops once the x or z of the remaining offset turns against _dir, meaning the lane has
        /// been reached or passed.
        /// </summary>
        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled) return;

            var newDir = _targetPos - Unit.LocalPos;
            if (_dir == Vector3.zero ||
                _dir.x < 0.0f && newDir.x > 0.0f ||
                _dir.x > 0.0f && newDir.x < 0.0f ||
                _dir.z < 0.0f && newDir.z > 0.0f ||
                _dir.z > 0.0f && newDir.z < 0.0f)
            {
                Unit.Move.Stop();
            }
            UpdateMove(timeDelta, _moveToPosSpeed);
        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }
    }

    public class Move_ToTarget : Move
    {
        public Move_ToTarget()
            : base()
        {
        }

        public Move_ToTarget(AUnitBattle unit)
            : base(unit)
        {
        }

        /// <summary>
        /// Returns false without switching state when the target is null, when the unit is already
        /// nearer the target along x than the computed destination, or when a stopped ally blocks
        /// the way.
        /// </summary>
        public bool Init(AUnitBattle target)
        {
            if (null == target)
            {
                Unit.Error(string.Format("->[Move] MoveToTarget target is null"));
                return false;
            }

            if (Unit.EnableLog)
            {
                Unit.Log(string.Format("->[Move] MoveToTarget {0}", target.Data.ID));
            }
            _targetUnit = target;

            RecalcTargetPos();

            // For example, a target at x 10 with a destination at x 7 gives 3. A unit at x 8 is
            // only 2 away, already inside, so no move starts.
            var curLengthToTarget = Mathf.Abs(_targetPos.x - target.LocalPosX);
            var currLengthToTarget = Mathf.Abs(Unit.LocalPosX - target.LocalPosX);

            if (currLengthToTarget < curLengthToTarget)
            {
                if (Unit.EnableLog)
                {
                    Unit.Log(string.Format("->[Move] MoveToTarget {0}, Stop(), Distacne:{1}", target.Data.ID, Unit.Data.UnitData.Range));
                }
                return false;
            }

            if (CheckStopUnit())
            {
                if (Unit.EnableLog)
                {
                    Unit.Log(string.Format("->[Move] MoveToTarget {0}, Stop(), UnitCollision", target.Data.ID));
                }
                return false;
            }

            _dir = _targetPos - Unit.LocalPos;
            _dir.Normalize();

            Unit.SendStateEvent(CharacterEventType.Event_MoveToTarget_Start, _dir.x);
            return true;
        }

        /// <summary>
        /// The destination is recomputed every frame because the target can move. The walk stops
        /// when blocked, or when it has passed the destination on x or z.
        /// </summary>
        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled) return;

            RecalcTargetPos();

            if (CheckStopUnit())
            {
                Unit.Move.Stop();
                return;
            }

            var newDir = _targetPos - Unit.LocalPos;
            if (_dir.x < 0.0f && newDir.x > 0.0f ||
                _dir.x > 0.0f && newDir.x < 0.0f ||
                _dir.z < 0.0f && newDir.z > 0.0f ||
                _dir.z > 0.0f && newDir.z < 0.0f)
            {
                if (Unit.EnableLog)
                {
                    Unit.Log(string.Format("->[Move] MoveToTarget {0}, Stop(), move direction changed", _targetUnit.Data.ID));
                }

                Unit.Move.Stop();
                return;
            }

            var speed = BattleFormula.CalckMoveSpeed(Unit);

            UpdateMove(timeDelta, speed);
        }


        /// <summary>
        /// A blocker is another alive, non-summon ally on the same lane with a DistID no greater
        /// than this unit's. Its x must lie within the sum of both bound half-widths, and it must
        /// be stopped or not walking. With half-widths of 0.5 each, units 0.8 apart overlap and
        /// units 1.2 apart do not.
        /// </summary>
        private bool CheckStopUnit()
        {
            var units = Unit.RpgPlayer.UnitManager.GetAliveList(Unit.AllyTeam);
            foreach (var u in units)
            {
                if (u == Unit)
                {
                    continue;
                }

                if (u.UnitType == AUnit.Type.Summon)
                {
                    continue;
                }

                if (u.Move.LineIndex != Unit.Move.LineIndex)
                {
                    continue;
                }

                if (u.Data.DistID > Unit.Data.DistID)
                {
                    continue;
                }

                var distLength = Mathf.Abs(u.LocalPosX - Unit.LocalPosX);
                var boundsLength = u.Data.Bound.extents.x + Unit.Data.Bound.extents.x;

                if (distLength > boundsLength)
                {
                    continue;
                }

                if (u.Move.MoveState == MoveState.Stop || u.Animation.AniamationType != AnimationType.Walk)
                {
                    if (Unit.EnableLog)
                    {
                        Unit.Log(string.Format("->[Move] MoveToTarget Stop(), front unit({0}) is stopped", u.ID));
                    }
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// The x comes from BattleUtil.GetMovePosToTarget. y is pinned to the lane height, and z
        /// stays at the unit's current z.
        /// </summary>
        private void RecalcTargetPos()
        {
            _targetPos = BattleUtil.GetMovePosToTarget(Unit, _targetUnit);
            _targetPos.y = Unit.Move.BasePosY;
            _targetPos.z = Unit.LocalPosZ;
        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }
    }
}
