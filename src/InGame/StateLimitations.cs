/*
 * Stateless rule checks that battle code asks before acting on a unit. Each method reads the
 * unit's alive flag, move state, buff and immunity states and current animation type, and returns
 * false as soon as one blocking condition holds. The methods share no state and need no call
 * order; they only read the unit, skill, buff or projectile data passed in. CanApplyBuff also
 * looks up rows in the buff and buff-state tables and logs an error when a row is missing.
 */
using UnityEngine;
using InGame;
using ExcelData;

namespace InGame
{
    public static class StateLimitations
    {
        /// <summary>
        /// Answers true for every buff, so a caller gating on it never blocks a buff effect.
        /// </summary>
        public static bool CanEffectBuff(Buff buff)
        {
            return true;
        }
        
        /// <summary>
        /// Only buffs carrying the Provoke state are removed when a unit dies; every other buff
        /// returns false.
        /// </summary>
        public static bool CanRemoveBuffByUnitDeath(Buff buff)
        {
            if (buff.IsBuffState(BuffStateType.Provoke))
            {
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Decides whether the skill interrupts the target's current action. A target immune to
        /// debuffs or to knockback is never interrupted, whatever the skill carries.
        /// </summary>
        public static bool CanCancelSkill(AUnitBattle targeUnit, SkillBase skill)
        {
            if(targeUnit.Buff.IsImmunState(ImmunStateType.DeBuff) || 
				targeUnit.Buff.IsImmunState(ImmunStateType.Knockback))
			{
                return false;
            }

            // Otherwise the skill needs a positive knockback distance or at least one control
            // state. Example: Knockback 0.0 with none of the listed states gives false; Knockback
            // 1.5 gives true even with no states.
            if (skill._SkillData.Knockback <= 0.0f && 
                false == skill.IsBuffState(BuffStateType.AirBorne) && 
				false == skill.IsBuffState(BuffStateType.Stun) && 
				false == skill.IsBuffState(BuffStateType.Silence) && 
				false == skill.IsBuffState(BuffStateType.Terror) && 
				false == skill.IsBuffState(BuffStateType.Provoke) && 
				false == skill.IsBuffState(BuffStateType.Confuse))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Turning needs the unit alive, not in knockback, airborne or terror movement, free of
        /// airborne, stun and restraint buffs, and not playing a skill animation; CanMove applies
        /// exactly the same conditions.
        /// </summary>
        public static bool CanChangeDirection(AUnitBattle unit)
        {
            if(!unit.IsAlive) {return false;}

			if(unit.Move.MoveState == MoveState.Knockback || 
			   unit.Move.MoveState == MoveState.AirBorne ||
			   unit.Move.MoveState == MoveState.Terror || 
			   unit.Move.MoveState == MoveState.AirBorne)
			{
                return false;
            }

			if(unit.Buff.IsBuffState(BuffStateType.AirBorne) || 
				unit.Buff.IsBuffState(BuffStateType.Stun) || 
				unit.Buff.IsBuffState(BuffStateType.Restraint))
			{
                return false;
            }

			if(unit.Animation.AniamationType == AnimationType.Skill)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// A skill whose projectile targets enemies is selectable only while the unit is in battle
        /// state; other target team types only need the unit alive.
        /// </summary>
        public static bool CanSelectUserSkill(AUnitBattle unit, ExcelData.Data_Projectile projectileData)
		{
			if(!unit.IsAlive)
			{
				return false;
			}
				
			if(projectileData.TargetTeamType == TargetTeamType.Enemy && !unit.IsBattleState)
			{
				return false;
			}
			
			return true;
		}
		
        /// <summary>
        /// Debuff immunity blocks a terror move, a unit already in airborne or terror movement is
        /// not started again, and airborne, stun or restraint buffs hold it in place. Unlike
        /// CanMove, knockback movement and a skill animation do not block it.
        /// </summary>
        public static bool CanMoveTerror(AUnitBattle unit)
        {
            if(!unit.IsAlive)
            {
                return false;
            }

            if(unit.Buff.IsImmunState(ImmunStateType.DeBuff))
            {
                return false;
            }

            if(unit.Move.MoveState == MoveState.AirBorne || 
			   unit.Move.MoveState == MoveState.Terror   || 
			   unit.Move.MoveState == MoveState.AirBorne)
            {
                return false;
            }

            if(unit.Buff.IsBuffState(BuffStateType.AirBorne)    || 
			   unit.Buff.IsBuffState(BuffStateType.Stun)        || 
			   unit.Buff.IsBuffState(BuffStateType.Restraint))
            {
                return false;
            }

            return true;
        }
        
		/// <summary>
		/// Ordinary movement is refused during forced movement, control buffs or a skill animation,
		/// so a cast is never cut short by walking.
		/// </summary>
		public static bool CanMove(AUnitBattle unit)
		{
            if(!unit.IsAlive)
			{
                return false;
            }
            
            if(unit.Move.MoveState == MoveState.Knockback || 
                unit.Move.MoveState == MoveState.AirBorne || 
                unit.Move.MoveState == MoveState.Terror   || 
                unit.Move.MoveState == MoveState.AirBorne)
			{
                return false;
            }

			if(unit.Buff.IsBuffState(BuffStateType.AirBorne) || 
				unit.Buff.IsBuffState(BuffStateType.Stun) || 
				unit.Buff.IsBuffState(BuffStateType.Restraint))
			{
                return false;
            }

            if(unit.Animation.AniamationType == AnimationType.Skill)
			{
                return false;
            }

            return true;
        }

		/// <summary>
		/// Knockback is refused for knockback-immune units, units airborne or restrained by buffs,
		/// and units already in knockback or airborne movement, so a running knockback is not
		/// restarted. Debuff immunity and stun do not block it.
		/// </summary>
		public static bool CanKnockback(AUnitBattle unit)
		{
            if(!unit.IsAlive)
			{
                return false;
            }

			if(unit.Buff.IsImmunState(ImmunStateType.Knockback))
			{
				return false;
			}
            
            if(unit.Buff.IsBuffState(BuffStateType.AirBorne) || 
                unit.Buff.IsBuffState(BuffStateType.Restraint))
			{
                return false;
            }

            if(unit.Move.MoveState == MoveState.Knockback || 
                unit.Move.MoveState == MoveState.AirBorne)
			{
                return false;
            }
            return true;
        }

        /// <summary>
        /// Airborne is blocked by debuff immunity, by airborne movement already running, and by
        /// stun or restraint buffs; a unit in knockback movement can still be launched.
        /// </summary>
        public static bool CanAirBorne(AUnitBattle unit)
		{
            if(!unit.IsAlive)
			{
                return false;
            }

            if(unit.Buff.IsImmunState(ImmunStateType.DeBuff))
            {
                return false;
            }
            
            if(unit.Move.MoveState == MoveState.AirBorne)
			{
                return false;
            }

			if(unit.Buff.IsBuffState(BuffStateType.Stun) || 
				unit.Buff.IsBuffState(BuffStateType.Restraint))
			{
				return false;
			}

            return true;
        }

        public static bool CanTeleport(AUnitBattle unit)
        {
            // The teleport/switch immunity is checked before liveness, so an immune unit returns
            // false whether or not it is alive.
            if(unit.Buff.IsImmunState(ImmunStateType.TeleportSwitch))
            {
                return false;
            }

            if(!unit.IsAlive)
            {
                return false;
            }

            if(unit.Buff.IsBuffState(BuffStateType.Restraint) || 
                unit.Buff.IsBuffState(BuffStateType.AirBorne) || 
                unit.Buff.IsBuffState(BuffStateType.Stun)     || 
                unit.Move.MoveState == MoveState.AirBorne)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A move can be stopped unless it is an airborne, terror or knockback movement, which this
        /// check never lets a caller cut short; liveness is not checked.
        /// </summary>
        public static bool CanMoveStop(AUnitBattle unit)
        {
            if(unit.Move.MoveState == MoveState.AirBorne || 
               unit.Move.MoveState == MoveState.Terror   || 
               unit.Move.MoveState == MoveState.Knockback)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Overload for user units: casting needs the unit alive and its player's timer running, so
        /// no skill starts while that timer is paused.
        /// </summary>
        public static bool CanCastSkill(AUnitUser unit)
        {
            if(!unit.IsAlive)
            {
                return false;
            }
            
            if(unit.RpgPlayer.Timer.IsPaused())
            {
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// Overload for automatic unit skills: the caster must be alive, have a living target,
        /// stand still with move state Stop, not be in a skill animation, and be free of airborne,
        /// stun, terror and silence.
        /// </summary>
        public static bool CanCastSkill(AUnitBattle unit, ExcelData.Data_SkillUnit unitSkill)
		{
			if(!unit.IsAlive)
			{
				return false;
			}

			// IsEmpty is true both when no target is stored and when the stored target has died.
			if(unit.Target.IsEmpty)
			{
				return false;
			}

			if(unit.Animation.AniamationType == AnimationType.Skill)
			{
                return false;
            }
            
            if(unit.Move.MoveState != MoveState.Stop)
            {
                return false;
            }

			if(unit.Buff.IsBuffState(BuffStateType.AirBorne) || 
				unit.Buff.IsBuffState(BuffStateType.Stun) || 
				unit.Buff.IsBuffState(BuffStateType.Terror) || 
				unit.Buff.IsBuffState(BuffStateType.Silence))
			{
                return false;
            }

			if(unit.Animation.AniamationType == AnimationType.Skill)
			{
                return false;
            }

            // Provoke limits the unit to its UnitDefault skill type. Example: a provoked unit
            // asking for any other skill type gets false, while its default skill still passes.
            if(unit.Buff.IsBuffState(BuffStateType.Provoke) && unitSkill.UnitSkillType != UnitSkillType.UnitDefault)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Any living unit may pick a target unless it is airborne, either by movement or by buff.
        /// </summary>
        public static bool CanTargeting(AUnitBattle unit)
        {
            if(!unit.IsAlive)
            {
                return false;
            }
            
            if(unit.Move.MoveState == MoveState.AirBorne || 
                unit.Buff.IsBuffState(BuffStateType.AirBorne))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ids of zero or below are refused without a lookup; a buff with no state (BuffStateID
        /// &lt;= 0) applies to any living unit.
        /// </summary>
        public static bool CanApplyBuff(AUnitBattle unit, int buffID)
        {
            if(buffID <= 0)
            {
                return false;
            }

            // The table lookup runs before the alive check, so a missing id is logged even when
            // the unit is dead.
            Data_Buff buffData = ExcelData.DataManager.Data_Buff.Find(buffID);
            if(buffData == null)
            {
                UnityEngine.Debug.LogError(string.Format("[StateLimitations] CanApplyBuff buffData id {0} cantFind", buffID));
                return false;
            }

            if(!unit.IsAlive)
            {
                return false;
            }

            if(buffData.BuffStateID <= 0)
            {
                return true;
            }

            Data_BuffState data = ExcelData.DataManager.Data_BuffState.Find(buffData.BuffStateID);
            if(data == null)
            {
                UnityEngine.Debug.LogError( string.Format("[StateLimitations] CanApplyBuff buffStateData id {0} cantFind", buffData.BuffStateID));
                return false;
            }
            
            // The buff is refused if the unit already has any state it lists. Example: list [Stun,
            // None] on a stunned unit returns false at i = 0.
            for(int i = 0; i < data.StateType.Length; ++i)
            {
                BuffStateType stateType = data.StateType[i];
                // None entries are skipped so an unused slot never matches a state the unit lacks
                // or has.
                if(stateType == BuffStateType.None)
                {
                    continue;
                }
                
                if(unit.Buff.IsBuffState(stateType))
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Idle may start only for a living, stopped unit whose current animation is not damaged,
        /// death, skill, buff or win, so idle never replaces those.
        /// </summary>
        public static bool CanPlayIdleAnimation(AUnitBattle unit)
        {
            if(!unit.IsAlive)
            {
                return false;
            }

            if(unit.Animation.AniamationType == AnimationType.Damaged       || 
               unit.Animation.AniamationType == AnimationType.Death         ||
               unit.Animation.AniamationType == AnimationType.Skill         || 
               unit.Animation.AniamationType == AnimationType.Buff          ||
               unit.Animation.AniamationType == AnimationType.Win)
            {
                return false;
            }
            
            if(unit.Move.MoveState != MoveState.Stop)
            {
                return false;
            }
            
            return true;
        }
        
        public static bool CanPlayHitAnimation(AUnitBattle unit, SkillBase skill, int dam)
        {
            if(!unit.IsAlive)
            {
                return false;
            }
            
            // Terror and any animation-blocking buff state suppress the hit reaction entirely.
            if(unit.Buff.IsBuffState(BuffStateType.Terror))
            {
                return false;
            }
            
            if(unit.Buff.HaveBlockAnimationState())
            {
                return false;
            }
             
            // The reaction needs damage above 10% of max HP and then a battle random roll above
            // 0.5. Example: HPMax 2000 gives a threshold of 200; 250 damage plays only when the
            // roll exceeds 0.5, 200 damage never plays.
            float criticalDam = unit.HPMax * 0.1f;
            
            if(dam > criticalDam && unit.RpgPlayer.BattleRandom.Value() > 0.5f)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// A projectile can hit only a living unit.
        /// </summary>
        public static bool CanProjectileHit(Projectile p, AUnit unit)
        {
            if(!unit.IsAlive)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true when the unit ignores the skill: Invincible covers every damage type,
        /// MagicImmune only Magical and PhysicImmune only Physical damage; a skill of any other
        /// damage type is stopped only by Invincible.
        /// </summary>
        public static bool CheckImmuneState(AUnitBattle unit, SkillBase skill)
        {
			if(unit.Buff.IsBuffState(BuffStateType.Invincible))
			{
				return true;
			}
			
			if(skill._SkillData.DamageType == DamageType.Magical && unit.Buff.IsBuffState(BuffStateType.MagicImmune))
			{
				return true;
			}
			
			if(skill._SkillData.DamageType == DamageType.Physical &&  unit.Buff.IsBuffState(BuffStateType.PhysicImmune))
			{
				return true;
			}
			return false;
		}
    }
}
