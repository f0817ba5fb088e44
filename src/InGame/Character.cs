/*
 * Shared enums and delegate types for in-game battle code, covering animation, event, facing,
 * outcome, movement, team and effect categories.
 */
using UnityEngine;
using System;

namespace InGame
{
	public enum AnimationType
	{
		None,
		Regen,
		Idle,
		Walk,
		Damaged,
		Death,
		Win,
		Stop,
		Skill,
		Buff,
	}

	[Serializable]
	public enum CharacterEventType
	{
		None,
		Event_Animation_Started,
		Event_Animation_Finished,	
		Event_Unit_Create,	
		Event_Unit_Death,			
		Event_Unit_DeathFadeOutEnd,		
		Event_Battle_NextWave,
		Event_Battle_NextStage,
		Event_Battle_StageClear,
		Event_Battle_StageFailed,
		Event_Buff_Start,
		Event_Buff_Finish,
		Event_Buff_DotSkillTick,
		Event_Buff_EndBuffSkill,
		Event_Skill_Use,
		Event_Skill_ShotStart,
		Event_Skill_Hit,
		Event_MoveToTarget_Start,
		Event_Move_StartPos,
		Event_Move_Stop,
		Event_ProjectileRemoved,

		/// <summary>
		/// Max comes last, so its value, 21, counts every entry above it, None included.
		/// </summary>
		Max,
	}

	public enum DirectionType
	{
		Left,
		Right,
	}

	public enum GameEndType
	{
		AllyDeath,
		AllWaveClear,
		TimeOver,
		UserCancel,
		TutorialComplete,
	}

	public enum GameEvent
	{
		StartStage,
		StartWave,
		WaveClear,
		StageClear,
		StageFailed,

		UnitSkillStart,	
		UnitSkillHit,
		UnitDeath,

		TacticSkillStart,
		TacticSkillCooltimeComplete,

		FarmingComplete,

		GetItemBox,

		BossMonsterEnter,

		Tutorial_WaveMoveNext

	}

	public enum MoveState
	{
		/// <summary>
		/// Stop is set to zero, so a default-initialized MoveState reads as Stop.
		/// </summary>
		Stop = 0,
		ToPosUpDown,
		ToTarget,
		ToNextWave,
		Terror,
		Knockback,
		AirBorne,
		Straight,
	}

	/// <summary>
	/// Callers may omit arg1 and arg2, so handlers must cope with null for either.
	/// </summary>
	public delegate void OnGameEvent( GameEvent eventType, RPG_Player rpg, object arg1 = null, object arg2 = null );

	public enum TeamType
	{
		/// <summary>
		/// Explicit values keep Left at zero, so an uninitialized TeamType means Left.
		/// </summary>
		Left	= 0,
		Right	= 1,
	}

	public enum UnitEffectType
	{
		Graphic,
		Text,
		UserSkill
	}
}
