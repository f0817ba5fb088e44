/*
 * SkillUseInfo carries a skill's data, targets, start position and direction from one event to the
 * next. StateEvent_Skill_Use starts a skill on a living unit: it picks a position or unit
 * targeting path, cancels an interruptible running skill, stops movement, starts the projectile
 * and plays the skill animation. After that come the start camera shake, the background overlay,
 * any combo skill, and the hero skill effect and notification.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace InGame
{
	public class SkillUseInfo : SkillBase, IRelease
	{
		/// <summary>
		/// May be null. Release only clears it and keeps the list object.
		/// </summary>
		public List<AUnitBattle> targetUnitList;
		
		public bool ignoreResetStartPosition;
		public Vector3 startPosition;

		public DirectionType direction;

		public SkillUseInfo()
		{ 
		}

		public void Release()
		{
			if(targetUnitList != null)
				targetUnitList.Clear();
		}

		/// <summary>
		/// Copies the shared skill fields, drops the target list and clears
		/// ignoreResetStartPosition; startPosition and direction keep their old values.
		/// </summary>
		public void Set(SkillBase skill)
		{
			_UnitBase = skill._UnitBase;
			_SkillData = skill._SkillData;
			_SkillStat = skill._SkillStat;
			_ProjectileData = skill._ProjectileData;
			_BuffData = skill._BuffData;
			_CameraSetting = skill._CameraSetting;
			ignoreResetStartPosition = false;

			if (targetUnitList != null)
				targetUnitList = null;
		}

		/// <summary>
		/// The targets are copied into a new list, so releasing one info does not empty the other's
		/// targets.
		/// </summary>
		public void Set(SkillUseInfo skill)
		{
			_UnitBase = skill._UnitBase;
			_SkillData = skill._SkillData;
			_SkillStat = skill._SkillStat;
			_ProjectileData = skill._ProjectileData;
			_BuffData = skill._BuffData;
			_CameraSetting = skill._CameraSetting;

			if (skill.targetUnitList != null)
			{
				targetUnitList = new List<AUnitBattle>();
				targetUnitList.AddRange(skill.targetUnitList);
			}
			else
			{
				this.targetUnitList = null;
			}
			this.ignoreResetStartPosition = skill.ignoreResetStartPosition;
			this.startPosition = skill.startPosition;
			this.direction = skill.direction;
		}

		/// <summary>
		/// After the base setup the target list is dropped; the position and direction fields are
		/// left as they were.
		/// </summary>
		public void Init(AUnit parent, ExcelData.Data_SkillBase skillData, ExcelData.Data_LvStatBase skillStatData)
		{
			base.Init(parent, skillData, skillStatData);

			if(targetUnitList != null)
				targetUnitList = null;
		}
	}



	public class StateEvent_Skill_Use : StateEvent
	{
		public StateEvent_Skill_Use(StateController parent)
			: base(parent, CharacterEventType.Event_Skill_Use)
		{
		}

		public override void OnEvent(object arg)
		{ 
			if (false == Unit.IsAlive)
				return;

			BattleUnit.IsBattleState = true;
			// arg must be a SkillUseInfo, and its _ProjectileData is read without a null check, so
			// every skill used here needs projectile data.
			SkillUseInfo skill = (SkillUseInfo)arg;
			ExcelData.Data_SkillUnit skillUnitData = skill._SkillData as ExcelData.Data_SkillUnit;
			if (Unit.EnableLog)
			{
				Unit.Log(string.Format("StateEvent_Skill_Use {0}", skill._SkillData.Id));
			}
			if (skill._ProjectileData.TargetSelectType == ExcelData.TargetSelectType.PosFromUnit)
			{
				PosTargetSkill(skill, skillUnitData);
			}
			else
			{
				UnitTargetSkill(skill, skillUnitData);
			}

			// 카메라를 흔들어준다.
			CameraShake(skill);
			BgColorChange(skill);

			// The combo fires only when ComboSkillId is positive and differs from this skill's id,
			// so a skill cannot chain into itself. The id is read from _SkillData, so any skill
			// data type works here.
			if (skill._SkillData.Id != skill._SkillData.ComboSkillId && skill._SkillData.ComboSkillId > 0)
			{
				BattleUnit.Skill.UseSkill(skill._SkillData.ComboSkillId, skill._SkillData.ComboSkillLv, skill._SkillData.ComboSkillDelay); 
			}

			// Only active unit skills of heroes play the skill-on effect and notify the game
			// manager.
			if (BattleUnit.UnitType == AUnit.Type.Hero && skillUnitData != null && skillUnitData.UnitSkillType == ExcelData.UnitSkillType.UnitActive)
			{ 
				BattleUnit.Effect.PlayGraphic(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Effec_HeroSkillOn, BattleUnit.Direction.DirectionType);

				Utility.Singleton<GameManagerInterface>.Instance.UnitSkillStart(BattleUnit.RpgPlayer, skill);
			}
		}


		private void BgColorChange(SkillUseInfo skill)
		{ 
			if(skill._SkillData.UseScreenOverlay)
				Unit.RpgPlayer.BG.ChangeBgColor(Utility.Singleton<GameConstData>.Instance.ScreenOverayEffect);
		}

		private void CameraShake(SkillUseInfo skill)
		{
			if (skill._CameraSetting == null)
				return;

			if (skill._CameraSetting.Type != CameraShakeSetting.StartType.SkillStart)
				return;

			Unit.RpgPlayer.Camera.Shake(skill._CameraSetting);
		}
		  
		private void SkillCancel(SkillUseInfo skill)
		{
			// Only unit skills, non-passive and with an animation, interrupt a skill already
			// playing.
			if (skill._SkillData.SkillType != ExcelData.SkillType.Unit)
				return;

			// Relies on unit-type skills carrying Data_SkillUnit data; any other data would make
			// this null.
			ExcelData.Data_SkillUnit unitSkillData = skill._SkillData as ExcelData.Data_SkillUnit;
			if (unitSkillData.UnitSkillType == ExcelData.UnitSkillType.UnitPassive)
				return;

			if (string.IsNullOrEmpty(unitSkillData.Anim))
				return;


			// 스킬을 중간에 취소한다.
			if (BattleUnit.Animation.AniamationType == AnimationType.Skill)
			{
				BattleUnit.Effect.StopEffectGroup(BattleUnit.Animation.AniamationName);
				BattleUnit.Animation.Play(AnimationType.Idle);
				BattleUnit.Projectile.RemoveAll(false);
			}
		}

		// 위치를 대상으로 하는 위치를 대상으로 하는 스킬을 사용한다.
		private void PosTargetSkill(SkillUseInfo skill, ExcelData.Data_SkillUnit unitSkillData)
		{ 
			// The position path always stops movement, while the unit path stops only when the
			// limits allow; both play the animation only for unit skill data.
			SkillCancel(skill);
			BattleUnit.Move.Stop();

			BattleUnit.Projectile.StartProjectile(skill);
			if (unitSkillData != null)
			{
				BattleUnit.Animation.Play(AnimationType.Skill, unitSkillData.Anim);
			}
		}

		// 타겟에게 스킬을 사용한다.
		private void UnitTargetSkill(SkillUseInfo skill, ExcelData.Data_SkillUnit unitSkillData)
		{
			SkillCancel(skill);
			if (StateLimitations.CanMoveStop(BattleUnit))
			{
				BattleUnit.Move.Stop();
			}
			BattleUnit.Projectile.StartProjectile(skill);
			if (unitSkillData != null)
			{				
				BattleUnit.Animation.Play(AnimationType.Skill, unitSkillData.Anim);
			}
		}
	}
}
