/*
 * Runs one battle unit's skills. At initialization it builds a Skill for each entry of the unit's
 * skill data and sorts them into default, active and passive groups. Each UpdateEx then ticks
 * every skill's cooldown plus a separate attack timer. When that timer runs out a skill is picked,
 * the default skill under Provoke and otherwise the highest-priority ready one, and is cast
 * through UseSkill. Each UseSkill path ends by posting a pooled SkillUseInfo as an Event_Skill_Use
 * state event, so true means the cast was queued, not that it landed.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using UnityEngine;

namespace InGame
{
    public class SkillController : AUnitBattleController
	{
		/// <summary>
		/// ActiveSkill and PassiveSkill are filled by AddSkillList with the same Skill objects held
		/// in _skillList, which is the list every lookup, tick and index refers to.
		/// </summary>
		public List<Skill> ActiveSkill = new List<Skill>();
		public List<Skill> PassiveSkill = new List<Skill>();
		private List<Skill> _skillList = new List<Skill>();
		
		/// <summary>
		/// Seconds left until the next automatic attack; refilled from
		/// BattleFormula.CalcAttackCoolTime whenever it reaches zero.
		/// </summary>
		private float _curAttackCool = 0f;
		
		/// <summary>
		/// The skill whose type is UnitDefault; null if there is none, and if several exist the
		/// last one in the data wins.
		/// </summary>
		public Skill DefaultSkill {get; private set;}
		
		// Shortcut Properties
		public int SkillCount {get {return _skillList.Count;}}
		
		public SkillController(AUnitBattle unit)
			:base(unit)
		{
			Enabled = true;
		}
		
		protected override void OnInitializeController()
		{
			_curAttackCool = BattleFormula.CalcAttackCoolTime(Unit);
			Enabled = true;
			
			// AddSkillList clears all lists before rebuilding, so initializing again does not
			// stack duplicate skills.
			AddSkillList();
			UsePassiveSkill();
		}
		
		public Skill FindSkill(int id)
		{
			// Returns the first skill whose data Id matches, or null when none does.
			return _skillList.Find(skill => {return skill._SkillData.Id == id;});
		}
		
		public override void UpdateEx(float timeDelta)
		{
			// While paused, neither skill cooldowns nor the attack timer advance.
			if(Enabled == false) return;
			
			UpdateCooldown(timeDelta);
			UpdateAttackCool(timeDelta);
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
			_skillList.Clear();
		}
		
		public void ResetCooltime()
		{
			for (int i = 0; i < _skillList.Count; ++i) 
			{
				_skillList [i].ResetCoolTime();
			}
		}
		
		private void UpdateAttackCool(float timeDelta)
		{
			// Overshoot is discarded: with a cool time of 1.0, 0.1 left and a delta of 0.3, the
			// attack fires and the timer restarts at 1.0, not 0.8.
			_curAttackCool -= timeDelta;
			if (_curAttackCool <= 0f) 
			{
				OnUnitAttackCool();
				_curAttackCool = BattleFormula.CalcAttackCoolTime(Unit);
			}
		}
		
		private void UpdateCooldown(float timeDelta)
		{
			for (int i = 0; i < _skillList.Count; ++i) 
			{
				_skillList[i].UpdateEx(timeDelta);
			}
		}
		
		private void AddSkillList()
		{
			_skillList.Clear();
			DefaultSkill = null;
			ActiveSkill.Clear ();
			PassiveSkill.Clear ();
			// AddSkillList
			for(int i = 0; i < Unit.Data.SkillData.Count; ++i)
			{
				Data_SkillBase skillData = Unit.Data.SkillData[i];
				// A null entry adds no Skill, so later skills sit one place earlier in _skillList
				// than in the data, which shifts the indexes UseSkill(int, bool) expects.
				if(skillData == null) continue;
				
				Data_SkillUnit unitSkillData = skillData as Data_SkillUnit;
				
				Skill skill = new Skill();
				// Stat data is read at the same index as SkillData, so the two lists must stay
				// aligned.
				skill.Init(Unit, skillData, Unit.Data.SkillStatData[i]);
				skill.ResetStartCoolTime();
				_skillList.Add(skill);
				// Skill types other than these three stay only in _skillList.
				if(unitSkillData.UnitSkillType == UnitSkillType.UnitDefault)
				{
					DefaultSkill = skill;
				}
				else if(unitSkillData.UnitSkillType == UnitSkillType.UnitActive)
				{
					ActiveSkill.Add(skill);
				}
				else  if(unitSkillData.UnitSkillType == UnitSkillType.UnitPassive)
				{
					PassiveSkill.Add(skill);
				}
			}
		}
		
		private void OnUnitAttackCool()
		{
			Skill skill = null;
			// Under Provoke only the default skill is tried, and only when it is ready; a ready
			// active skill is ignored.
			if(Unit.Buff.IsBuffState(BuffStateType.Provoke))
			{
				if(DefaultSkill != null && DefaultSkill.IsReadyToUse)
				{
					skill = DefaultSkill;
				}
			}
			else
			{
				skill = SelectActiveSkill();
			}
			if(skill == null) return;
			
			// Selection runs first, but with auto mode off nothing is cast, while the attack timer
			// has already been reset by the caller.
			if (BattleInfo.autoModeUnitSkill == false)
				return;
			
			// forced is false, so StateLimitations.CanCastSkill still gates the cast; the cooldown
			// restarts only on success.
			if(UseSkill(skill._SkillData, skill._SkillStat, skill._ProjectileData, false, 0f) == true)
			{
				skill.ResetCoolTime();
			}
			else
			{
				// 불응가능하고 스킬 못쓰면, 가까이 가보자.
				BattleUtil.CheckTargetAndMoveTo (Unit);
			}
		}
		
		public void UsePassiveSkill()
		{
		}
		
		// default skill보다는 큰 개념에서 사용
		// 정책적인 처리
		public Skill SelectActiveSkill()
		{
			// Skips passive skills, skills whose LimitLv is above the unit level (LimitLv 10 at LV
			// 8 is skipped; LimitLv 0 never limits) and skills not ready, then keeps the highest
			// SkillPriority. The comparison is strict, so ties keep the earlier skill: priorities
			// 2, 5, 5 pick index 1.
			Skill select = null;
			for(int i = 0; i < _skillList.Count; ++i)
			{
				// passive skill은 actvie걸 사용하지 않는다. // just skip
				if(_skillList[i]._UnitSkillData.UnitSkillType == UnitSkillType.UnitPassive) continue;
				// 레벨제한
				if(_skillList[i]._SkillData.LimitLv > 0 && _skillList[i]._SkillData.LimitLv > Unit.Data.LV) continue;
				
				// cooltime 안됐으면 사용하지 않는다.
				if(_skillList[i].IsReadyToUse == false) continue;
				
				
				if(select == null)
				{
					select = _skillList[i];
					continue;
				}
				
				if(select._UnitSkillData.SkillPriority < _skillList[i]._UnitSkillData.SkillPriority)
				{
					select = _skillList[i];
					continue;
				}
			}
			
			return select;
		}
		
		/// <summary>
		/// Casts whatever SelectActiveSkill returns, which may be the default skill rather than a
		/// member of ActiveSkill, and restarts its cooldown on success.
		/// </summary>
		public bool UseActiveSkill()
		{
			if(ActiveSkill == null)
			{
				Unit.Error(string.Format("[SkillController] UseActiveSkill(), id = {0}, Active Skill Empty \n", Unit.ID));
				return false;
			}
			
			Skill skill = SelectActiveSkill();
			if(skill == null) return false;
			
			if(UseSkill(skill._SkillData, skill._SkillStat, skill._ProjectileData, false, 0f) == true)
			{
				skill.ResetCoolTime();
				return true;
			}
			
			return false;
		}
		
		public bool UseSkill(int skill_index, bool forced)
		{
			// The index refers to _skillList order. forced skips both the readiness check and
			// CanCastSkill, and this overload never restarts the skill's cooldown.
			if(skill_index < 0 || skill_index >= _skillList.Count)
			{
				Unit.Error(string.Format("[SkillController] UseSkill( {0} ), index out of range\n", skill_index));
				return false;
			}
			
			Skill skill = _skillList[skill_index];
			if(forced == false && skill.IsReadyToUse == false) return false;
			
			return UseSkill(skill._SkillData, skill._SkillStat, skill._ProjectileData, forced, 0f);
		}
		
		public bool UseSkill(int id, int lv, float delay)
		{
			// Looks the skill up by id and level, not from the unit's own list, and always casts
			// it forced.
			if(id <= 0)
			{
				return false;
			}
			
			Data_ActiveSkill data = DataManager.GetSkill<Data_ActiveSkill>(id);
			if(data == null) return false;
			
			Data_LvStatActiveSkill lvStat = null;
			// Only Unit, EndBuffSkill, ExtDamageSkill and DotSkill types get a level stat; Tactic
			// is logged as an error, and any other type leaves lvStat null and returns false.
			if(data.SkillType == SkillType.Unit)
			{
				lvStat = LvStatCalculator.Data_LvStatUnitSkill(id, lv);
			}
			else if(data.SkillType == SkillType.Tactic)
			{
				Unit.Error(string.Format("unit skill controller, skill type error id={0}", id));
				return false;
			}
			else if(data.SkillType == SkillType.EndBuffSkill || data.SkillType == SkillType.ExtDamageSkill || data.SkillType == SkillType.DotSkill)
			{
				lvStat = LvStatCalculator.GetMiscSkillStat(id, lv);
			}
			if(lvStat == null) return false;
			
			Data_Projectile projectileData = DataManager.Data_Projectile.Find(data.ProjectileID);
			if(projectileData == null) return false;
			
			return UseSkill(data, lvStat, projectileData, true, delay);
		}
		
		public bool UseSkill(Data_SkillBase skillData, Data_LvStatActiveSkill skillStatData, Data_Projectile projectileData, bool forced, float delay)
		{
			// Forced casts skip the state check entirely.
			if(forced == false && StateLimitations.CanCastSkill(Unit, skillData as Data_SkillUnit) == false) return false;
			
			List<AUnitBattle> targetList = null;
			// PosFromUnit projectiles need no targets and are sent with a null target list; every
			// other type fails when no target is found.
			if(projectileData.TargetSelectType != TargetSelectType.PosFromUnit)
			{
				targetList = BattleUtil.GetTargetList(Unit, projectileData);
				if(targetList.Count == 0) return false;
			}
			
			SkillUseInfo skill = ObjectPoolCollection.SkillUseInfo.New();
			skill.Init(Unit, skillData, skillStatData);
			skill.targetUnitList = targetList;
			skill.ignoreResetStartPosition = false;
			skill.direction = Unit.Direction.DirectionType;
			// The delay travels with the state event, so the cast only begins when StateController
			// dispatches it.
			Unit.SendStateEvent(CharacterEventType.Event_Skill_Use, skill, delay);
			
			return true;
		}
		
		// special
		public bool UseProjectileEndSkill(int id, int lv, float delay, Vector3 starPos)
		{
			// Unlike UseSkill by id, the stat always comes from Data_LvStatUnitSkill whatever the
			// skill type, no cast check is made, and the start position is shifted by the
			// projectile's shot offset: starPos (3, 1) with offsets 0.5 and 0.2 becomes (3.5,
			// 1.2).
			Data_ActiveSkill data = DataManager.GetSkill<Data_ActiveSkill>(id);
			if(data == null) return false;
			
			Data_LvStatActiveSkill lvStat = LvStatCalculator.Data_LvStatUnitSkill(id, lv);
			if(lvStat == null) return false;
			
			Data_Projectile projectileData = DataManager.Data_Projectile.Find(data.ProjectileID);
			if(projectileData == null) return false;

			List<AUnitBattle> targetList = null;
			if(projectileData.TargetSelectType != TargetSelectType.PosFromUnit)
			{
				targetList = BattleUtil.GetTargetList(Unit, projectileData);
				if(targetList.Count == 0) return false;
			}		

			// change start Point
			starPos.x += projectileData.ShotOffsetX;
			starPos.y += projectileData.ShotOffsetY;
			
			SkillUseInfo skill = ObjectPoolCollection.SkillUseInfo.New();
			skill.Init(Unit, data, lvStat);
			skill.targetUnitList = targetList;
			skill.direction = Unit.Direction.DirectionType;
			// Only this path sets startPosition with ignoreResetStartPosition true; the core
			// UseSkill leaves it false.
			skill.ignoreResetStartPosition = true;
			skill.startPosition = starPos;		
			Unit.SendStateEvent(CharacterEventType.Event_Skill_Use, skill, delay);
			
			return true;
		}		
	}	
}
