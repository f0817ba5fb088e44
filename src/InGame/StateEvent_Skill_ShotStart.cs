/*
 * Runs when a living unit's skill shot starts. If the skill data is unit skill data with a
 * teleport type and the unit may teleport, it moves the unit before the shot, then always plays
 * the shoot sound. Position-targeted skills fetch a fresh target list, store it on the
 * SkillUseInfo and teleport relative to its first unit. Other skills record the caster's position
 * as the start position and teleport to the point BattleUtil works out.
 */
using UnityEngine;


namespace InGame
{
	public class StateEvent_Skill_ShotStart : StateEvent
	{
		public StateEvent_Skill_ShotStart(StateController parent)
			: base(parent, CharacterEventType.Event_Skill_ShotStart)
		{
		}

		public override void OnEvent(object arg)
		{
			if (false == Unit.IsAlive)
				return;

			SkillUseInfo skill = (SkillUseInfo)arg;
			ExcelData.Data_SkillUnit skillUnitData = skill._SkillData as ExcelData.Data_SkillUnit;
			if (Unit.EnableLog)
			{
				Unit.Log(string.Format("StateEvent_Skill_ShotStart {0}", skill._SkillData.Id)); 
			}

			// Skill data that is not unit skill data gives null here, so it never teleports.
			if (skillUnitData != null && StateLimitations.CanTeleport(BattleUnit))
			{ 
				if (skillUnitData.TeleportType != ExcelData.TeleportType.None)
				{ 
					if (skill._ProjectileData.TargetSelectType == ExcelData.TargetSelectType.PosFromUnit)
					{
						SkillTeleportFromPos(skill, skillUnitData);
					}
					else
					{
						SkillTeleport(skill, skillUnitData); 
					}
				}
			}

			Unit.RpgPlayer.PlaySound(skill._SkillData.SoundEffect_Shoot);
		}

		// 스킬 시전전 텔레포트 시킨다.
		private void SkillTeleport(SkillUseInfo skill, ExcelData.Data_SkillUnit skillUnitData)
		{
			// startPosition is set to where the caster stands now, before the target point is
			// worked out from this info.
			skill.startPosition = skill._UnitBase.LocalPos;
			Vector3 targetPos = BattleUtil.GetTargetPosition(skill);
			SkillTeleport(targetPos, skill, skillUnitData); 
		}

		// 스킬 시전전 텔레포트 시킨다.
		private void SkillTeleportFromPos(SkillUseInfo skill, ExcelData.Data_SkillUnit skillUnitData)
		{
			skill.targetUnitList = BattleUtil.GetTargetList(skill._UnitBase, skill._ProjectileData);
			// A null or empty target list leaves the unit where it is.
			if (skill.targetUnitList == null || skill.targetUnitList.Count == 0)
				return;

			SkillTeleport(skill.targetUnitList[0], skill, skillUnitData);
		}

		private void SkillTeleport(AUnitBattle target, SkillUseInfo skill, ExcelData.Data_SkillUnit skillUnitData)
		{ 
			// GoTarget lands at the target's x plus the offset for the Left team, minus it for the
			// Right team: with target x 10 and offset 2 that is 12 or 8. The unit then turns to
			// face the target. Switch swaps the caster's and the target's positions.
			if (skillUnitData.TeleportType == ExcelData.TeleportType.GoTarget)
			{
				// 타겟 쪽으로 even, odd로 구분해서 이동한다.
				float offsetX = target.LocalPosX;
				if (skill._UnitBase.AllyTeam == TeamType.Left)
				{
					offsetX += skillUnitData.TeleportOffset; 
				}
				else
				{
					offsetX -= skillUnitData.TeleportOffset; 
				}
				BattleUnit.LocalPosX = offsetX;
				BattleUnit.Direction.UpdateScale_Target(target);
			}
			else if (skillUnitData.TeleportType == ExcelData.TeleportType.Switch)
			{
				Vector3 myPos = target.Pos;
				Vector3 targetPos = skill._UnitBase.Pos;

				skill._UnitBase.Pos = myPos;
				target.Pos = targetPos;
			}
		}
		
		/// <summary>
		/// Checks CanTeleport again and handles only GoTarget, so Switch does nothing when there is
		/// no target unit; it moves the caster without turning it.
		/// </summary>
		private void SkillTeleport(Vector3 targetPos, SkillUseInfo skill, ExcelData.Data_SkillUnit skillUnitData)
		{
			if (false == StateLimitations.CanTeleport(BattleUnit))
				return;

			if (skillUnitData.TeleportType == ExcelData.TeleportType.GoTarget)
			{
				// 타겟 쪽으로 even, odd로 구분해서 이동한다.
				float offsetX = targetPos.x;
				if (skill._UnitBase.AllyTeam == TeamType.Left)
				{
					offsetX += skillUnitData.TeleportOffset;
				}
				else
				{
					offsetX -= skillUnitData.TeleportOffset;
				}
				skill._UnitBase.LocalPosX = offsetX;
			}
		} 
	}
}
