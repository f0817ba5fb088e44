/*
 * Gives each battle unit a delayed event queue: Input appends a pooled StateMsg, and each UpdateEx
 * dispatches messages whose delay has run out to the single StateEvent registered for that type.
 * Each StateEvent subclass registers itself through its base constructor, so creating the twenty
 * handlers in the StateController constructor is the whole registration. The handlers steer the
 * unit's movement, animation, buffs, skills and projectiles. Once dispatched, a message's arg
 * belongs to the handler; ClearEvent returns pending Skill_Hit and Skill_Use args to their pools.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using UnityEngine;

namespace InGame
{
	public class StateController : AUnitBattleController
	{
		/// <summary>
		/// Pooled queue entry; Release does nothing, and Input overwrites every field on reuse.
		/// </summary>
		public class StateMsg : IRelease
		{
			public CharacterEventType type;
			public object arg;
			public float delay;			
			
			public StateMsg() {}
			public void Release() {}
		};
		
		/// <summary>
		/// One handler per event type; AddEvent keeps the first registration and silently ignores
		/// later ones for the same type.
		/// </summary>
		private Dictionary<CharacterEventType, StateEvent> _StateFuncList = new Dictionary<CharacterEventType, StateEvent>();
		private List<StateMsg> _StateMsgList = new List<StateMsg>();

		public StateController(AUnitBattle unit)
			:base(unit)
		{
			// Only the types created here can receive events; Input for any other type is logged
			// and dropped.
			new StateEvent_Animation_Started(this);
			new StateEvent_Animation_Finished(this);
			new StateEvent_Battle_NextWave(this);
			new StateEvent_Battle_NextStage(this);
			new StateEvent_Battle_StageClear(this);
			new StateEvent_Battle_StageFailed(this);
			new StateEvent_Buff_Finish(this);				
			new StateEvent_Buff_Start(this);
			new StateEvent_Buff_DotSkillTick(this);
			new StateEvent_Buff_EndBuffSkill(this);
			new StateEvent_Move_StartPos(this);
			new StateEvent_Move_Stop(this);
			new StateEvent_MoveToTarget_Start(this);
			new StateEvent_Skill_Hit(this);
			new StateEvent_Skill_Use(this);
			new StateEvent_Skill_ShotStart(this);
			new StateEvent_Unit_Create(this);
			new StateEvent_Unit_Death(this);
			new StateEvent_Unit_DeathFadeOutEnd(this);
			new StateEvent_Projectile_Removed(this);
		}
		
		// AController
		protected override void OnInitializeController()
		{
			Enabled = true;
			// Initializing again discards any messages still pending.
			_StateMsgList.Clear();
		}
		public override void UpdateEx(float timeDelta)
		{
			if(Enabled == false) return;
			
			ProcessMsg(timeDelta);
		}		
		public override void Pause()
		{
			Enabled = false;
		}
		public override void Resume()
		{
			Enabled = true;
		}	
		public override void Destroy()
		{
			Enabled = false;
			// The handler table is kept; only pending messages and their pooled args are released.
			ClearEvent();
		}
		
		public void AddEvent(CharacterEventType inputType, StateEvent state)
		{
			if(_StateFuncList.ContainsKey(inputType) == false)
			{
				_StateFuncList.Add(inputType, state);
			}
		}
		
		public void ClearEvent()
		{
			// Only Skill_Hit and Skill_Use args are pooled objects returned here; other args are
			// left as they are.
			foreach(StateMsg msg in _StateMsgList)
			{
				if(msg.type == CharacterEventType.Event_Skill_Hit)
				{
					ObjectPoolCollection.SkillHitInfo.Delete(msg.arg as SkillHitInfo);
				}
				else if(msg.type == CharacterEventType.Event_Skill_Use)
				{
					ObjectPoolCollection.SkillUseInfo.Delete(msg.arg as SkillUseInfo);
				}
				ObjectPoolCollection.StateController_StateMsg.Delete(msg);
			}
			_StateMsgList.Clear();
		}
		
		public void Input(CharacterEventType inputType, object arg, float delay)
		{
			if(_StateFuncList.ContainsKey(inputType) == false) 
			{
				UnityEngine.Debug.LogError(string.Format("[StateController] Cant Find {0} \n",inputType));
				return;
			}			
			
			StateMsg msg = ObjectPoolCollection.StateController_StateMsg.New();
			msg.type = inputType;
			msg.arg = arg;
			msg.delay = delay;
			_StateMsgList.Add(msg);	
		}
		
		private void ProcessMsg(float timeDelta)
		{
			if(_StateMsgList.Count == 0) return;
			
			// Delay is checked before it is decremented: a delay of 0.25 with steps of 0.1 goes
			// 0.15, 0.05, -0.05 and fires on the fourth update, while a delay of 0 fires on the
			// next one.
			int i = 0;
			while(i < _StateMsgList.Count)
			{
				StateMsg msg = _StateMsgList[i];
				
				if(msg.delay <= 0f)
				{
					// Removing before OnEvent keeps index i valid, and because Count is re-read
					// each loop, messages a handler appends with no delay are handled in this same
					// pass.
					_StateMsgList.RemoveAt(i);
					_StateFuncList[msg.type].OnEvent(msg.arg);
					// The message returns to the pool after the handler runs; msg.arg is not
					// released here.
					ObjectPoolCollection.StateController_StateMsg.Delete(msg);
					continue;
				}
				
				msg.delay -= timeDelta;
				++i;
			}			
		}		
	}
	
	/// <summary>
	/// Base for all handlers: construction registers the instance with the controller. BattleUnit
	/// is null when the owning unit is not an AUnitBattle.
	/// </summary>
	public abstract class StateEvent
	{
		protected AUnit _Unit;
		protected AUnitBattle _UnitBattle;
		protected StateController _parent;
		public CharacterEventType _InputType;
		
		public StateEvent(StateController parent, CharacterEventType inputType)
		{
			_parent = parent;
			_Unit = _parent.UnitBase;
			_UnitBattle = _parent.UnitBase as AUnitBattle;
			_parent.AddEvent(inputType, this);
			
			_InputType = inputType;
		}
		
		public AUnit Unit
		{
			get
			{
				return _Unit;
			}
		}
		
		public AUnitBattle BattleUnit
		{
			get
			{
				return _UnitBattle;
			}
		}
		
		public abstract void OnEvent(object arg);
	}
	
	public class StateEvent_Animation_Finished : StateEvent
	{
		public StateEvent_Animation_Finished(StateController parent)
			:base(parent, CharacterEventType.Event_Animation_Finished)
		{}
		
		public override void OnEvent(object arg)
		{
			// arg must be a boxed int, because it is unboxed to int before the enum cast; every
			// animation is reported to the effect controller, but only Regen, Damaged, Death and
			// Skill get follow-up handling.
			AnimationType ani = (AnimationType)(int)arg;
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Animation_Finished {0}", ani));
			BattleUnit.Effect.OnAnimationFinished(ani.ToString());
			switch(ani)
			{
			case AnimationType.Regen: 		OnRegen(BattleUnit); break;
			case AnimationType.Damaged: 	OnDamaged(BattleUnit); break;
			case AnimationType.Death: 		OnDeath(BattleUnit); break;
			case AnimationType.Skill : 		OnSkill(BattleUnit); break;
			}
			
			
		}
		
		private void OnRegen(AUnitBattle unit)
		{
			// The unit resumes chasing a target, and idles only when there is none and idling is
			// allowed.
			bool moveToTarget = BattleUtil.CheckTargetAndMoveTo(unit);
			if(moveToTarget == true) return;
			
			if(StateLimitations.CanPlayIdleAnimation(unit))
			{
				unit.Animation.Play(AnimationType.Idle);
			}
		}
		private void OnDamaged(AUnitBattle unit)
		{
			bool moveToTarget = BattleUtil.CheckTargetAndMoveTo(unit);
			if(moveToTarget == true) return;
			
			if(StateLimitations.CanPlayIdleAnimation(unit))
			{
				unit.Animation.Play(AnimationType.Idle);
			}			
		}
		
		private void OnDeath(AUnitBattle unit)
		{
			// Posts Event_Unit_DeathFadeOutEnd with the unit itself as the arg.
			BattleUnit.SendStateEvent(CharacterEventType.Event_Unit_DeathFadeOutEnd, BattleUnit);
		}
		private void OnSkill(AUnitBattle unit)
		{
			bool moveToTarget = BattleUtil.CheckTargetAndMoveTo(unit);
			if(moveToTarget == true) return;
			
			// With no target to move to, the unit idles if its line is occupied and otherwise
			// moves up or down a line, if movement is allowed.
			if(unit.Move.IsLineOccupied() == true)
			{
				if(StateLimitations.CanPlayIdleAnimation(unit))
				{
					unit.Animation.Play(AnimationType.Idle);
				}
			}
			else
			{
				if(StateLimitations.CanMove(unit))
				{
					unit.Move.MoveToPos_Line_UpDown();
				}	
			}
				
		}
	}
	
	
	public class StateEvent_Battle_NextStage : StateEvent
	{
		public StateEvent_Battle_NextStage(StateController parent)
			:base(parent, CharacterEventType.Event_Battle_NextStage)
		{}
		
		public override void OnEvent(object arg)
		{
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Battle_NextStage"));

			// NextWave does the same but first recomputes the line index from the slot ID.
			BattleUnit.Target.ClearTarget();
			BattleUnit.Move.MoveStraight();			
		}
	}
	
	public class StateEvent_Battle_NextWave : StateEvent
	{
		public StateEvent_Battle_NextWave(StateController parent)
			:base(parent, CharacterEventType.Event_Battle_NextWave)
		{}
		
		public override void OnEvent(object arg)
		{
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Battle_NextWave"));
			
			BattleUnit.Target.ClearTarget();
			BattleUnit.Move.RecalcLineIndexFromSlotID();
			BattleUnit.Move.MoveStraight();			
		}
	}	
	
	public class StateEvent_Battle_StageClear : StateEvent 
	{
		public StateEvent_Battle_StageClear(StateController parent)
			:base(parent, CharacterEventType.Event_Battle_StageClear)
		{}
		
		public override void OnEvent(object arg)
		{
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Battle_StageClear"));
			
			// Movement stops only if allowed, but buffs and projectiles are always cleared before
			// the Win animation.
			if(StateLimitations.CanMoveStop(BattleUnit))
			{
				BattleUnit.Move.Stop();
			}
			
			BattleUnit.Buff.RemoveAll();
			BattleUnit.Projectile.RemoveAll(false);
			BattleUnit.Animation.Play(AnimationType.Win);
		}
	}
	
	public class StateEvent_Battle_StageFailed : StateEvent 
	{
		public StateEvent_Battle_StageFailed(StateController parent)
			:base(parent, CharacterEventType.Event_Battle_StageFailed)
		{}
		
		public override void OnEvent(object arg)
		{
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Battle_StageFailed"));
			
			if(StateLimitations.CanMoveStop(_UnitBattle))
			{
				_UnitBattle.Move.Stop();
			}
			
			_UnitBattle.Buff.RemoveAll();
			_UnitBattle.Projectile.RemoveAll(false);
			// Pausing the skill controller also stops its attack timer, so no more automatic
			// attacks happen.
			_UnitBattle.Skill.Pause();
			_UnitBattle.Animation.Play(AnimationType.Idle);
		}		
	}
	
	public class StateEvent_Buff_DotSkillTick : StateEvent
	{
		public StateEvent_Buff_DotSkillTick(StateController parent)
			:base(parent, CharacterEventType.Event_Buff_DotSkillTick)
		{}

		public override void OnEvent(object arg)
		{
			// Dead units take no further ticks.
			if(Unit.IsAlive == false) return;

			Buff buff = (Buff)arg;
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Buff_DotSkillTick {0}",buff._Data.Id));	

			SkillHitInfo hit = ObjectPoolCollection.SkillHitInfo.New();
			hit.Init(BattleUnit, buff._DotSkillData, buff._DotSkillStatData);
			
			// The pooled hit, built from the buff's dot skill data, is handed to the Skill_Hit
			// event from here on.
			BattleUnit.SendStateEvent(CharacterEventType.Event_Skill_Hit, hit);
		}
	}	
	public class StateEvent_Buff_EndBuffSkill : StateEvent
	{
		public StateEvent_Buff_EndBuffSkill(StateController parent)
			:base(parent, CharacterEventType.Event_Buff_EndBuffSkill)
		{}
		
		public override void OnEvent(object arg)
		{
			if(Unit.IsAlive == false) return;

			Buff buff = (Buff)arg;
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Buff_EndBuffSkill {0}",buff._Data.Id));
			// The end skill is cast forced through UseSkill by id, at the buff's end-skill level.
			if(buff._EndSkillData == null) return;
			
			BattleUnit.Skill.UseSkill(buff._EndSkillData.Id ,buff._EndSkillStatData.Lv ,0f);
		}
	}	


	public class StateEvent_Buff_Finish : StateEvent
	{
		public StateEvent_Buff_Finish(StateController parent)
			:base(parent, CharacterEventType.Event_Buff_Finish)
		{}
		
		public override void OnEvent(object arg)
		{
			// No IsAlive check here, so visual and stat restoration still runs for dead units; the
			// buff goes back to the pool on the last line, so nothing may read it afterwards.
			Buff buff = (Buff)arg;
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Buff_Finish {0}",buff._Data.Id));

			// Each restore runs only if this buff changed that aspect, for example a non-empty
			// ChangeModel or a scale above zero.
			SetDefaultModel(buff);
			SetDefaultColor(buff);
			SetDefaultScale(buff);
			
			BattleUnit.UpdateStat();
			
			if(buff.IsBuffState(BuffStateType.Terror) == true)
			{
				// Ending Terror stops the flight and idles first; the block below may then send
				// the unit toward a target.
				BattleUnit.Move.Stop();
				BattleUnit.Animation.Play(AnimationType.Idle);
			}

			if(buff.IsBuffState(BuffStateType.Confuse) || buff.IsBuffState(BuffStateType.Terror))
			{
				bool moveToTarget = BattleUtil.CheckTargetAndMoveTo(BattleUnit);
				if(moveToTarget == false)
				{
					// actually playbale
					if(StateLimitations.CanPlayIdleAnimation(BattleUnit))
					{
						BattleUnit.Animation.Play(AnimationType.Idle);
					}
				}
			}
			
			if(buff.IsBuffState(BuffStateType.Stun) || buff.IsBuffState(BuffStateType.AirBorne) || buff.IsBuffState(BuffStateType.Restraint))
			{
				// When a disabling state ends while another Terror buff is still on the unit,
				// terror movement resumes.
				if(StateLimitations.CanMoveTerror(BattleUnit) && BattleUnit.Buff.IsBuffState(BuffStateType.Terror))
				{
					BattleUnit.Move.MoveTerror();				
				}
			}
			
			RemoveEffect(buff);
			
			BattleUtil.CheckTargetAndMoveTo(BattleUnit);
			
			if(buff._EndSkillData != null)
			{
				// The end skill reads the buff, so it is used here, before the buff below is
				// released to the pool.
				if(Unit.IsAlive)
				{
					BattleUnit.Skill.UseSkill(buff._EndSkillData.Id ,buff._EndSkillStatData.Lv ,0f);
				}
			}

			// The unit's buff controller re-checks its buffs before this one is released and
			// deleted.
			buff._Unit.Buff.CheckAndActiveBuff();
			buff.Release();
			ObjectPoolCollection.Buff.Delete(buff);
		}
		
		private void SetDefaultModel(Buff buff)
		{
			if(string.IsNullOrEmpty(buff._Data.ChangeModel) == false)
			{			
				BattleUnit.Model.SetDefaultModel();
			}
		}
		
		private void SetDefaultScale(Buff buff)
		{
			if(buff._Data.ChangeModelScale > 0)
			{			
				BattleUnit.Direction.SetDefaultScale();
			}
		}
		
		private void SetDefaultColor(Buff buff)
		{
			if(string.IsNullOrEmpty(buff._Data.ChangeColor) == false)
			{			
				BattleUnit.Color.SetDefaultColor();
			}
		}
		
		private void RemoveEffect(Buff buff)
		{
			if(buff._Data.SkillEffect == null) return;
			
			foreach(int id in buff._Data.SkillEffect)
			{
				if(id <= 0) continue;
				BattleUnit.Effect.Remove(id);
			}
		}
	}	


	public class StateEvent_Buff_Start : StateEvent
	{
		public StateEvent_Buff_Start(StateController parent)
			:base(parent, CharacterEventType.Event_Buff_Start)
		{}

		public override void OnEvent(object arg)
		{
			// Buffs that start on a dead unit change nothing.
			if(Unit.IsAlive == false) return;
		
			Buff buff = (Buff)arg;
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Buff_Start {0}",buff._Data.Id));
			
			ChangeModel(buff);
			ChangeScale(buff);
			ChangeColor(buff);
			
			BattleUnit.UpdateStat();
			
			// The Buff animation plays with the buff's ChangeAnim value.
			BattleUnit.Animation.Play(AnimationType.Buff, buff._Data.ChangeAnim);
			
			// 도발혹은 confuse이면...
			if(buff.IsBuffState(BuffStateType.Confuse) || buff.IsBuffState(BuffStateType.Provoke))
			{
				// Confuse and Provoke change who the unit targets, so it re-targets and then faces
				// its default-skill target if there is one.
				bool moveToTarget = BattleUtil.CheckTargetAndMoveTo(BattleUnit);
				if(moveToTarget == false)
				{
					// actually playbale
					if(StateLimitations.CanPlayIdleAnimation(BattleUnit))
					{
						BattleUnit.Animation.Play(AnimationType.Idle);
					}
				}
				
				AUnitBattle target = BattleUnit.Target.FindDeafultSkillTarget();
				if(target != null)
				{
					BattleUnit.Direction.UpdateScale_Target(target);
				}
			}
			
			if(buff.IsBuffState(BuffStateType.Terror) == true)
			{
				if(StateLimitations.CanMoveTerror(BattleUnit))
				{
					BattleUnit.Move.MoveTerror();
				}
			}
			
			if(buff.IsBuffState(BuffStateType.Stun) || buff.IsBuffState(BuffStateType.Restraint))
			{
				// Stun and Restraint stop movement with no StateLimitations check.
				BattleUnit.Move.Stop();
			}	
			
			if(AddAiBorne(buff) == false)
			{
				// If no air-borne move started, a unit that may no longer move but may stop is
				// halted.
				if(StateLimitations.CanMove(BattleUnit) == false && StateLimitations.CanMoveStop(BattleUnit))
				{
					BattleUnit.Move.Stop();
				}			
			}					

			AddEffect(buff);
		}
		
		private void ChangeModel(Buff buff)
		{
			// Immunity skips only the model swap; scale and color still change.
			if(BattleUnit.Buff.IsImmunState(ImmunStateType.ChangeModel)) return;
			
			if(string.IsNullOrEmpty(buff._Data.ChangeModel) == false)
			{
				BattleUnit.Model.ChangeModel(buff._Data.ChangeModel, null);
			}
		}
		
		private void ChangeScale(Buff buff)
		{
			if(buff._Data.ChangeModelScale > 0f)
			{			
				BattleUnit.Direction.SetScale(buff._Data.ChangeModelScale);
			}	
		}
		private void ChangeColor(Buff buff)
		{
			if(string.IsNullOrEmpty(buff._Data.ChangeColor) == false)
			{
				BattleUnit.Color.SetColor(BattleUtil.GetColor(buff._Data.ChangeColor));
			}	
		}
		
		private void AddEffect(Buff buff)
		{
			if(buff._Data.SkillEffect == null) return;
			
			// Ids of zero or less are skipped; RemoveEffect applies the same rule when the buff
			// ends.
			foreach(int id in buff._Data.SkillEffect)
			{
				if(id <= 0) continue;
				BattleUnit.Effect.PlayGraphic(id, BattleUnit.Direction.DirectionType);
			}
		}
		
		// for air borne -----------------------------------------------------------------------
		private bool AddAiBorne(Buff buff)
		{
			// Returns true only when an air-borne move actually started.
			if(buff.IsBuffState(BuffStateType.AirBorne) == false) return false;
			// can knock back
			if(StateLimitations.CanAirBorne(buff._Unit) == false) return false;
			
			// Right when this unit is to the right of the buff's caster: unit at x 5 and caster at
			// 3 give 2 > 0, so Right; equal positions give Left.
			DirectionType knockbackDir = (BattleUnit.LocalPosX - buff._SkillUnit.LocalPosX > 0f) ? DirectionType.Right : DirectionType.Left;
			return BattleUnit.Move.MoveAirBorne(buff._DataState, knockbackDir);
		}	
	}	

	
	public class StateEvent_MoveToTarget_Start : StateEvent
	{
		public StateEvent_MoveToTarget_Start(StateController parent)
			:base(parent, CharacterEventType.Event_MoveToTarget_Start)
		{}
		public override void OnEvent(object arg)
		{
			// arg must be a boxed float.
			float moveAmount = (float)arg;
			if(Unit.EnableLog) Unit.Log(string.Format ("StateEvent_MoveToTarget_Start {0}", moveAmount));
			
			// Walk starts only if it is not already playing, so repeated events don't restart the
			// animation.
			if(BattleUnit.Animation.AniamationType != AnimationType.Walk)
			{
				BattleUnit.Animation.Play(AnimationType.Walk);
			}
			
			// dir update
			BattleUnit.Direction.UpdateScale_OnMoveDirection(moveAmount);
		}
	}
	
	public class StateEvent_Move_StartPos : StateEvent
	{
		public StateEvent_Move_StartPos(StateController parent)
			:base(parent, CharacterEventType.Event_Move_StartPos)
		{}
		public override void OnEvent(object arg)
		{
			if(Unit.EnableLog) Unit.Log(string.Format("StateEvent_Move_StartPos"));
			
			BattleUtil.CheckTargetAndMoveTo(BattleUnit);
		}
	}
	
	public class StateEvent_Move_Stop : StateEvent
	{
		public StateEvent_Move_Stop(StateController parent)
			:base(parent, CharacterEventType.Event_Move_Stop)
		{}
		public override void OnEvent(object arg)
		{
			// arg must be a boxed int, converted to MoveState.
			MoveState state = (MoveState)(int)arg;
			if(Unit.EnableLog) Unit.Log(string.Format ("StateEvent_Move_Stop {0}", state));
			
			if(StateLimitations.CanPlayIdleAnimation(BattleUnit))
			{
				BattleUnit.Animation.Play(AnimationType.Idle);
			}
			
			// ToPosUpDown and ToTarget need only the idle above; Knockback and AirBorne also
			// re-check targets and broadcast the stop.
			switch(state)
			{				
			case MoveState.ToPosUpDown: break; // none
			case MoveState.ToTarget: break; // none
			case MoveState.Knockback:
				{
					if(BattleUtil.CheckTargetAndMoveTo(BattleUnit) == false && StateLimitations.CanPlayIdleAnimation(BattleUnit))
					{
						BattleUnit.Animation.Play(AnimationType.Idle);
					}

					UnitBroardCastEvent.OnUnitKnobackStop(BattleUnit);
				}
				break;
			case MoveState.AirBorne:
				{
					if(BattleUtil.CheckTargetAndMoveTo(BattleUnit) == false && StateLimitations.CanPlayIdleAnimation(BattleUnit))
					{
						BattleUnit.Animation.Play(AnimationType.Idle);
					}

					UnitBroardCastEvent.OnUnitAirBorneStop(BattleUnit);
				}
				break;
			}
		}
	}	

	
	public class StateEvent_Projectile_Removed : StateEvent
	{
		/// <summary>
		/// Registered under Event_ProjectileRemoved.
		/// </summary>
		public StateEvent_Projectile_Removed(StateController parent)
			:base(parent, CharacterEventType.Event_ProjectileRemoved)
		{}
		
		public override void OnEvent(object arg)
		{
			Projectile projectile = (Projectile)arg;
			if(Unit.EnableLog) Unit.Log(string.Format("Event_ProjectileRemoved {0}",projectile._SkillUseInfo._ProjectileData.Id));	

			// ending skill이 있으면 사용한다.
			if(projectile._SkillUseInfo._ProjectileData.EndSkill_Id > 0)
			{
				// The end skill starts at the projectile's x but at the caster's y.
				Vector3 pos = projectile.LocalPos;
				pos.y = projectile._SkillUseInfo._UnitBase.LocalPos.y;
				BattleUnit.Skill.UseProjectileEndSkill(projectile._SkillUseInfo._ProjectileData.EndSkill_Id ,projectile._SkillUseInfo._ProjectileData.EndSkill_Lv ,0f, pos);
			}
			
			// The SkillUseInfo is returned to the pool only after its data has been read for the
			// end skill.
			ObjectPoolCollection.SkillUseInfo.Delete(projectile._SkillUseInfo);
		}
	}
}
