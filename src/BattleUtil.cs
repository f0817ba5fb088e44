/*
 * Static battle helpers that play sound effects and background music, spawn summons, show damage
 * and heal popup text, work out spawn, shot and target positions, and choose skill targets. Sounds
 * are gated by the player's option flags, by table lookups and, in most overloads, by whether the
 * player's view is visible. Target selection runs through the AUnit overload of GetTargetList: it
 * takes the alive units of the projectile's target team, orders them by the select type, trims
 * them with the RemoveHp/RemoveDist filters, and then drops untargetable units, the caster, an
 * offset and all but the first when focusing. The AUnitBattle overload and FindDefaultTargetUnit
 * add a provoke override and a range cut on top of it. GetCenterAlignedPosY spreads line indices
 * around a center line and feeds GetStartPos.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using InGame;
using UnityEngine;
using Utility;
using Vector3 = UnityEngine.Vector3;

public static class BattleUtil
{
	public static void StopAllSound()
	{
		if (SingletonMonoBehaviour<AudioController>.IsExist())
			AudioController.StopAll();
	}

	/// <summary>
	/// Ids of zero or less mean no sound. Otherwise the id is looked up in the effect sound table
	/// to get the audio controller's SoundID, and a missing entry is logged and skipped.
	/// </summary>
	public static void PlaySound(int id)
	{
		if (id <= 0)
			return;

		if (LocalSave.OptionData.SFX == false)
			return;

		ExcelData.Data_EffectSound data = ExcelData.DataManager.Data_SoundEffect.Find(id);
		if (data == null)
		{
			Debug.LogError(string.Format("[BattleUtil] PlaySound ({0}) cant find data \n", id));
			return;
		}

		if (SingletonMonoBehaviour<AudioController>.IsExist())
			AudioController.Play(data.SoundID);
	}

	/// <summary>
	/// Same flow as the id overload, but it stays silent while the player's view is not visible. A
	/// null rpg is allowed and counts as visible.
	/// </summary>
	public static void PlaySound(InGame.RPG_Player rpg, int id)
	{
		if (rpg != null && rpg.IsVisible == false)
			return;

		if (id <= 0)
			return;

		if (LocalSave.OptionData.SFX == false)
			return;

		ExcelData.Data_EffectSound data = ExcelData.DataManager.Data_SoundEffect.Find(id);
		if (data == null)
		{
			Debug.LogError(string.Format("[BattleUtil] PlaySound ({0}) cant find data \n", id));
			return;
		}

		if (SingletonMonoBehaviour<AudioController>.IsExist())
			AudioController.Play(data.SoundID);
	}

	/// <summary>
	/// The string goes straight to the audio controller with no table lookup. rpg is dereferenced
	/// without a null check, so it must be non-null.
	/// </summary>
	public static void PlaySound(InGame.RPG_Player rpg, string id)
	{
		if (rpg.IsVisible == false)
			return;

		if (LocalSave.OptionData.SFX == false)
			return;

		if (SingletonMonoBehaviour<AudioController>.IsExist())
			AudioController.Play(id);
	}
	
	/// <summary>
	/// Returns the playing AudioObject, or null when BGM is off, the id is not positive, rpg is
	/// null, the table entry is missing or no audio controller exists.
	/// </summary>
	public static AudioObject PlayBGM(InGame.RPG_Player rpg, int id)
	{
		if (LocalSave.OptionData.BGM == false)
			return null;

		if (id <= 0)
			return null;

		if (rpg == null)
			return null;
		ExcelData.Data_EffectSound data = ExcelData.DataManager.Data_SoundEffect.Find(id);
		if (data == null)
		{
			Debug.LogError(string.Format("[BattleUtil] PlaySound ({0}) cant find data \n", id));
			return null;
		}

		AudioObject audio = null;
		if (SingletonMonoBehaviour<AudioController>.IsExist())
		{
			audio = AudioController.Play(data.SoundID, false);
			// On a hidden view the track is still started but paused at once, so the caller gets a
			// handle it can resume later.
			if (audio != null && rpg.IsVisible == false)
			{
				audio.Pause();
			}
		}

		return audio;
	}

	/// <summary>
	/// summons is a comma-separated id list and one entry is picked uniformly. Random.Range with
	/// int bounds excludes the maximum, so "3,7,9" yields index 0 to 2. A non-numeric entry makes
	/// int.Parse throw.
	/// </summary>
	public static void CreateSummon(InGame.AUnit caster, Vector3 startWorldPos, string summons)
	{
		string[] split = summons.Split(',');
		int area = UnityEngine.Random.Range(0, split.Length);
		int id = int.Parse(split[area]);

		UnitFactory.Create_Summon(caster.RpgPlayer, caster, startWorldPos, id);
	}

	/// <summary>
	/// Entries of zero or less are skipped. Each positive id is added once, with value 1 and the
	/// caster as its source.
	/// </summary>
	public static void AddRegenBuff(AUnitBattle caster, int[] buffs)
	{
		for (int i = 0; i < buffs.Length; i++)
		{
			if (buffs[i] > 0)
				caster.Buff.Add(buffs[i], 1, caster);
		}
	}

	/// <summary>
	/// Nothing is shown for non-positive damage. One of four text effects is chosen by the critical
	/// flag and by whether the unit is on the Left team.
	/// </summary>
	public static void PlayTextDam(InGame.AUnitBattle BattleUnit, InGame.SkillBase skill, bool cri, float dam)
	{
		if (0 >= dam)
			return;

		InGame.Effect_NGUIText d = null;
		if (cri == true)
		{
			if (BattleUnit.AllyTeam == InGame.TeamType.Left)
			{
				d = BattleUnit.Effect.PlayText(Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Text_Dam_Critical_Ally, BattleUnit.Direction.DirectionType);
			}
			else
			{
				d = BattleUnit.Effect.PlayText(Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Text_Dam_Critical_Enemy, BattleUnit.Direction.DirectionType);
			}
		}
		else
		{
			if (BattleUnit.AllyTeam == InGame.TeamType.Left)
			{
				d = BattleUnit.Effect.PlayText(Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Text_Dam_Ally, BattleUnit.Direction.DirectionType);
			}
			else
			{
				d = BattleUnit.Effect.PlayText(Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Text_Dam_Enemy, BattleUnit.Direction.DirectionType);
			}
		}
		
		if (d != null)
		{
			// The effect's current Text is used as a format template with dam as argument {0}, so
			// "{0}" with dam 120 becomes "120". d is null when PlayText produced no effect.
			d.Text = string.Format(d.Text, dam);
		}
	}

	public static void PlayTextHeal(InGame.AUnitBattle BattleUnit, InGame.SkillBase skill, float heal)
	{
		if (0 >= heal)
			return;

		InGame.Effect_NGUIText d = BattleUnit.Effect.PlayText(Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Text_Heal, BattleUnit.Direction.DirectionType);
		if (d != null)
		{
			d.Text = string.Format(d.Text, heal);
		}
	}

	/// <summary>
	/// Summons keep their current local position. Other units get y from their line index around
	/// their team's center line, and x from the camera target plus the team's start X. Left units
	/// step further left per DistID and right units further right. Example: LeftStartPosX -5,
	/// StartPosIntervalX 2, DistID 3 gives camera x - 11.
	/// </summary>
	public static Vector3 GetStartPos(InGame.AUnitBattle unit)
	{
		if (unit.UnitType == InGame.AUnit.Type.Summon)
		{
			return unit.LocalPos;
		}

		ExcelData.Data_StageMapSetting @is = unit.RpgPlayer.BattleInfo.mapSetting;
		Vector3 result = Vector3.zero;
		if (InGame.TeamType.Left == unit.Data.TeamType)
		{
			result.y = BattleUtil.GetCenterAlignedPosY(unit.Move.LineIndex, @is.LineInterval, @is.LeftLineCenterY);
			result.x = unit.RpgPlayer.Camera.TargetPos.x;
			result.x += @is.LeftStartPosX - @is.StartPosIntervalX * (float)unit.Data.DistID;
		}
		else
		{
			result.y = BattleUtil.GetCenterAlignedPosY(unit.Move.LineIndex, @is.LineInterval, @is.RightLineCenterY);
			result.x = unit.RpgPlayer.Camera.TargetPos.x;
			result.x += @is.RightStartPosX + @is.StartPosIntervalX * (float)unit.Data.DistID;
		}
		result.z = result.y;
		return result;
	}

	/// <summary>
	/// Expects "r,g,b,a" as four integers. On a wrong part count it logs but keeps parsing, so
	/// fewer than four parts throw on indexing and extra parts are ignored. In an unchecked context
	/// the byte cast keeps the low 8 bits, so 256 becomes 0.
	/// </summary>
	public static Color32 GetColor(string cr)
	{
		string[] array = cr.Split(new char[]
		{
			',' 
		});
		
		if (array == null || array.Length != 4)
		{
			Debug.LogError(string.Format("[Effect_Text] cr {0} is Invalid format \n", cr));
		}

		byte red = (byte)int.Parse(array[0]);
		byte green = (byte)int.Parse(array[1]);
		byte blue = (byte)int.Parse(array[2]);
		byte alpha = (byte)int.Parse(array[3]);

		return new Color32(red, green, blue, alpha);
	}

	/// <summary>
	/// For each Left-team unit: recompute the line index, reload the model, then parent it under
	/// the campfire anchor named by its slot. SlotID 0 maps to "Hero1". The position is zeroed
	/// under the anchor, the scale is reset and the shadow is removed.
	/// </summary>
	public static void CampRepositionHeros(RPG_Player rpg)
	{
		List<InGame.AUnitBattle> units = rpg.UnitManager.GetList(TeamType.Left);
		for (int i = 0; i < units.Count; i++)
		{
			AUnitBattle unit = units[i];
			unit.Move.RecalcLineIndexFromSlotID();
			unit.LoadModel(true);
			
			string heroName = "Hero" + (unit.Data.SlotID + 1).ToString();
			unit.GameObject.transform.parent = rpg.TriggerManager._Campfire.GetHeroPosTransform(heroName);
			unit.LocalPos = Vector3.zero;
			unit.Scale = Vector3.one;
			unit.Shadow.Destroy();
		}
	}

	/// <summary>
	/// Reverses the camp placement. Assigning transform.parent keeps the world position, so the
	/// localPosition read back is the camp spot expressed in rpg space. That value becomes LocalPos
	/// and the base Y before the common shadow is reloaded.
	/// </summary>
	public static void CampIdlePosition(InGame.RPG_Player rpg)
	{
		List<InGame.AUnitBattle> units = rpg.UnitManager.GetList(TeamType.Left);
		for (int i = 0; i < units.Count; i++)
		{
			AUnitBattle unit = units[i];
			unit.GameObject.transform.parent = rpg.transform;
			unit.LocalPos = unit.GameObject.transform.localPosition;
			unit.Move.ResetBasePosY(unit.LocalPos.y);
			unit.Shadow.LoadShadow(Singleton<GameConstData>.Instance.InGameCommonSetting.Res_ShadowCommon);
		}
	}

	/// <summary>
	/// The skill's AutoShotStartPos picks the team and order: far, near or random, among allies or
	/// enemies. The distance sorters get 10000 or -10000, chosen by whether the team equals the
	/// enum's zero value.
	/// </summary>
	public static Vector3 GetUserSkillAutoShotPosition(InGame.AUnit caster, Data_SkillTactic skillData)
	{
		UnitManager manager = caster.RpgPlayer.UnitManager;
		List<AUnitBattle> targetList = null;

		switch (skillData.AutoShotStartPos)
		{
			case AutoShotTargetType.Far_Ally :
				targetList = manager.GetAliveList(caster.AllyTeam);
				targetList.Sort(new Sort_Unit_Dist_Far(caster.AllyTeam == 0 ? 10000 : -10000));
				break;
			case AutoShotTargetType.Near_Ally :
				targetList = manager.GetAliveList(caster.AllyTeam);
				targetList.Sort(new Sort_Unit_Dist_Near(caster.AllyTeam == 0 ? 10000 : -10000));
				break;
			case AutoShotTargetType.Random_Ally :
				targetList = manager.GetAliveList(caster.AllyTeam);
				targetList.Sort(new Sort_Unit_Random());
				break;
			case AutoShotTargetType.Far_Enemy :
				targetList = manager.GetAliveList(caster.EnemyTeam);
				targetList.Sort(new Sort_Unit_Dist_Far(caster.EnemyTeam == 0 ? 10000 : -10000));
				break;
			case AutoShotTargetType.Near_Enemy :
				targetList = manager.GetAliveList(caster.EnemyTeam);
				targetList.Sort(new Sort_Unit_Dist_Near(caster.EnemyTeam == 0 ? 10000 : -10000));
				break;
			case AutoShotTargetType.Random_Enemy :
				targetList = manager.GetAliveList(caster.EnemyTeam);
				targetList.Sort(new Sort_Unit_Random());
				break;
		}

		// An unhandled target type leaves the list null, and no alive units leaves it empty. Both
		// give Vector3.zero.
		if (null == targetList || 0 == targetList.Count)
		{
			return Vector3.zero;
		}

		Vector3 startAutoShotPos = targetList[0].LocalPos; // 맨 상단 타겟
		// y is forced to the left center line for both teams. The X offset is added for a Left
		// caster and subtracted otherwise.
		startAutoShotPos.y = caster.RpgPlayer.BattleInfo.mapSetting.LeftLineCenterY;
		if (caster.AllyTeam == TeamType.Left)
			startAutoShotPos.x += skillData.AutoShotStartOffsetX;
		else
			startAutoShotPos.x -= skillData.AutoShotStartOffsetX;

		return startAutoShotPos;
	}

	/// <summary>
	/// For hero, summon and monster units, the shot bone position plus the projectile offsets is
	/// scaled component-wise by the GameObject's local scale, then added to the unit position. Bone
	/// (1,2,0), offset (0.5,0) and scale (-1,1,1) give an offset of (-1.5,2,0), so a negative x
	/// scale mirrors the shot point. User skills start from startPosition instead. UserPlayer adds
	/// ShotOffsetX and UserPVP subtracts it. Any other type yields Vector3.zero.
	/// </summary>
	public static Vector3 GetShotPosition(InGame.SkillUseInfo skill)
	{
		AUnit.Type type = skill._UnitBase.UnitType;
		if (type == InGame.AUnit.Type.Hero ||
			type == InGame.AUnit.Type.Summon ||
			type == InGame.AUnit.Type.Monster)
		{
			InGame.AUnitBattle battleUnit = skill._UnitBase as InGame.AUnitBattle;
			if (battleUnit == null)
			{
				Debug.LogError("[Projectile Controller] CalcShotPosition cast error \n");
				return Vector3.zero;
			}
			Vector3 unitPos = skill._UnitBase.LocalPos;
			Vector3 shotPosByUnitBone = skill._UnitBase.GetBonePos(skill._ProjectileData.ShotBoneName);

			Vector3 kScale = skill._UnitBase.GameObject.transform.localScale;
			float shotOffsetX = skill._ProjectileData.ShotOffsetX;
			shotPosByUnitBone.x += shotOffsetX;
			shotPosByUnitBone.y += skill._ProjectileData.ShotOffsetY;
			shotPosByUnitBone.x *= kScale.x;
			shotPosByUnitBone.y *= kScale.y;
			shotPosByUnitBone.z *= kScale.z;

			return unitPos + shotPosByUnitBone;
		}
		else if (type == AUnit.Type.UserPlayer)
		{
			Vector3 shotPos = skill.startPosition;

			shotPos.x += skill._ProjectileData.ShotOffsetX;
			shotPos.y += skill._ProjectileData.ShotOffsetY;

			return shotPos;
		}
		else if (type == AUnit.Type.UserPVP)
		{
			Vector3 shotPos = skill.startPosition;

			shotPos.x -= skill._ProjectileData.ShotOffsetX;
			shotPos.y += skill._ProjectileData.ShotOffsetY;

			return shotPos;
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Index 0 is the center line. Even indices go above and odd ones below, alternating outward.
	/// With interval 1 and start 0: 0→0, 1→-1, 2→+1, 3→-2, 4→+2.
	/// </summary>
	public static float GetCenterAlignedPosY(int index, float interval, float startPos)
	{
		if (index == 0)
			return startPos;

		if ((index & 1) == 0)
		{
			return startPos + (interval * (index / 2));
		}
		else
		{
			return startPos - (interval * ((index / 2) + 1));
		}
	}


	/// <summary>
	/// caster is typed AUnit, so the base GetTargetList runs, without the provoke override or the
	/// range cut. Units failing CanSelectUserSkill are dropped. NoneTargeting keeps only units hit
	/// by the projectile's box at the touch point, Targeting keeps the rest, and any other
	/// targeting type adds nothing.
	/// </summary>
	public static List<AUnitBattle> GetUserSkillTargetList(AUnit caster, Data_Projectile projectileData, Vector3 touchWorldPoint)
	{
		List<AUnitBattle> unitList;

		unitList = GetTargetList(caster, projectileData);

		List<AUnitBattle> returnUnitList = new List<AUnitBattle>();
		for (int i = 0; i < unitList.Count; i++)
		{
			if (StateLimitations.CanSelectUserSkill(unitList[i], projectileData) == false)
				continue;

			if (projectileData.TargetingType == TargetingType.NoneTargeting)
			{
				if (UnitCollisonCheck(unitList[i], projectileData, touchWorldPoint)) //충돌했을 때만
				{
					returnUnitList.Add(unitList[i]);
				}
			}
			else if (projectileData.TargetingType == TargetingType.Targeting)
			{
				returnUnitList.Add(unitList[i]);
			}
		}

		return returnUnitList;
	}

	/// <summary>
	/// Starts from startPosition. For PosFromUnit it pushes x by Target_Param_Pos in the skill's
	/// direction. The target offset is then signed by direction and, when the caster has a
	/// GameObject, multiplied by -scale.x and scale.y.
	/// </summary>
	public static Vector3 GetTargetPosition(InGame.SkillUseInfo skill)
	{
		Vector3 targetPos = skill.startPosition;
		if (skill._ProjectileData.TargetSelectType == TargetSelectType.PosFromUnit)
		{
			if (skill.direction == DirectionType.Right)
				targetPos.x += skill._ProjectileData.Target_Param_Pos;
			else
				targetPos.x -= skill._ProjectileData.Target_Param_Pos;
		}

		Vector3 directTargetOffset = Vector3.zero;
		if (skill.direction == DirectionType.Right)
			directTargetOffset.x += skill._ProjectileData.TargetOffsetX;
		else
			directTargetOffset.x -= skill._ProjectileData.TargetOffsetX;

		directTargetOffset.y += skill._ProjectileData.TargetOffsetY;
		if (null != skill._UnitBase.GameObject)
		{
			Vector3 scale = skill._UnitBase.GameObject.transform.localScale;
			directTargetOffset.x *= -scale.x;
			directTargetOffset.y *= scale.y;
		}

		return targetPos + directTargetOffset;
	}

	/// <summary>
	/// The aim point is the target's position plus the projectile offset, plus the named bone's
	/// position when a bone name is set. The offset is scaled by the target's scale, with x
	/// negated, only when both caster and target GameObjects exist.
	/// </summary>
	public static Vector3 GetTargetPosition(InGame.SkillBase skill, InGame.AUnitBattle targetUnit)
	{
		Vector3 targetPos = targetUnit.LocalPos;
		Vector3 boneTargetOffset = Vector3.zero;
		boneTargetOffset.x += skill._ProjectileData.TargetOffsetX;
		boneTargetOffset.y = skill._ProjectileData.TargetOffsetY;

		if (! string.IsNullOrEmpty(skill._ProjectileData.TargetBoneName))
		{
			boneTargetOffset += targetUnit.GetBonePos(skill._ProjectileData.TargetBoneName);
		}

		if (null != skill._UnitBase.GameObject && null != targetUnit.GameObject)
		{
			Vector3 scale = targetUnit.GameObject.transform.localScale;
			boneTargetOffset.x *= -scale.x;
			boneTargetOffset.y *= scale.y;
		}

		return targetPos + boneTargetOffset;
	}

	/// <summary>
	/// While provoked, the provoking unit stored on the buff is the target. The as-cast gives null
	/// if that unit is not an AUnitBattle. Otherwise the first unit of the base target list is
	/// used, or null if the list is empty.
	/// </summary>
	public static AUnitBattle FindDefaultTargetUnit(AUnitBattle caster, InGame.SkillBase skill)
	{
		if (caster.Buff.IsBuffState(BuffStateType.Provoke))
		{
			Buff buff = caster.Buff.GetBuffState(BuffStateType.Provoke);
			return buff._SkillUnit as AUnitBattle;
		}

		List<AUnitBattle> list = GetTargetList((AUnit)caster, skill._ProjectileData);
		if (0 == list.Count)
			return null;

		return list[0];
	}

	/// <summary>
	/// While provoked, this returns a one-element list, whose element can be null.
	/// </summary>
	public static List<AUnitBattle> GetTargetList(AUnitBattle caster, Data_Projectile dataProjectile)
	{
		if (caster.Buff.IsBuffState(BuffStateType.Provoke))
		{
			Buff buff = caster.Buff.GetBuffState(BuffStateType.Provoke);
			InGame.AUnitBattle targetUnit = buff._SkillUnit as AUnitBattle;
			return new List<AUnitBattle>() { targetUnit };
		}

		// The cast to AUnit selects the base overload instead of calling this method again.
		List<AUnitBattle> list = GetTargetList((AUnit)caster, dataProjectile);

		// 최대사정거리가 우선이다. 타겟팅룰
		list.RemoveAll((unit) =>
		{
			// The range cut uses horizontal distance only. With TargetRange 5 and the caster at x
			// 0, a unit at x 6 is removed and one at x -5 is kept.
			float distance = Mathf.Abs(unit.LocalPosX - caster.LocalPosX);
			return distance > dataProjectile.TargetRange;
		});

		return list;
	}

	public static List<AUnitBattle> GetTargetList(AUnit caster, Data_Projectile dataProjectile)
	{
		UnitManager manager = caster.RpgPlayer.UnitManager;
		List<AUnitBattle> list = manager.GetAliveList(caster, dataProjectile.TargetTeamType);

		// Sorting happens first, so the offset and focusing steps below act on the sorted order.
		// Stat sorts apply no trimming, and unlisted select types keep the manager's order.
		switch (dataProjectile.TargetSelectType)
		{
			case TargetSelectType.Random:
				{
					list.Sort(new InGame.Sort_Unit_Random());
				}
				break;

			case TargetSelectType.HpHeigh:
				{
					// 체력이 높은 순으로 타게팅합니다.
					list.Sort(new InGame.Sort_Unit_HP_Descending());
					// A non-zero HP parameter keeps only units whose HPRate is above it. A unit
					// exactly at the parameter is removed.
					if (dataProjectile.Target_Param_HP != 0)
						BattleUtil.RemoveHpLow(ref list, dataProjectile.Target_Param_HP);
				}
				break;

			case TargetSelectType.HpLow:
				{
					// 체력이 낮은 순으로 타게팅합니다.
					list.Sort(new InGame.Sort_Unit_HP_Ascending());
					if (dataProjectile.Target_Param_HP != 0)
						BattleUtil.RemoveHpHigh(ref list, dataProjectile.Target_Param_HP);
				}
				break;

			case TargetSelectType.Near: 
				{
					list.Sort(new InGame.Sort_Unit_Dist_Near(caster));
					// A non-zero distance parameter drops the caster and every unit whose x
					// distance is at or beyond the parameter. The Far case below keeps only units
					// beyond it.
					if (dataProjectile.Target_Param_Dist != 0)
						BattleUtil.RemoveDistHigh(ref list, caster, dataProjectile.Target_Param_Dist);
				}
				break;

			case TargetSelectType.Far: 
				{
					list.Sort(new InGame.Sort_Unit_Dist_Far(caster));
					if (dataProjectile.Target_Param_Dist != 0)
						BattleUtil.RemoveDistLow(ref list, caster, dataProjectile.Target_Param_Dist);
				}
				break;

			case TargetSelectType.StatHeigh:
				{
					list.Sort(new InGame.Sort_Unit_STAT_Descending(dataProjectile.Target_Param_Stat));
				}
				break;

			case TargetSelectType.StatLow:
				{
					list.Sort(new InGame.Sort_Unit_STAT_Ascending(dataProjectile.Target_Param_Stat));
				}
				break;

			case TargetSelectType.PosFromUnit: 
				{
					// PosFromUnit returns early, so the targeting limits, caster exclusion, offset
					// and focusing below do not apply to it.
					return BattleUtil.GetNoneTargetList(caster, dataProjectile); 
				}
		}

		// 타겟팅 제한 처리.
		list.RemoveAll((unit) =>
		{
			return InGame.StateLimitations.CanTargeting(unit) == false;
		});

		if (dataProjectile.Target_ExceptCaster)
		{
			AUnitBattle casterBattleUnit = caster as AUnitBattle;
			if (null != casterBattleUnit)
				list.Remove(casterBattleUnit);
		}

		if (dataProjectile.Target_ExceptOffset > 0)
		{
			// Skips the first N sorted units. Mathf.Min keeps RemoveRange in bounds, so an offset
			// of 3 on a two-unit list empties it. Example: five sorted units with offset 2 and
			// focusing set leave only the third.
			list.RemoveRange(0, Mathf.Min(list.Count, dataProjectile.Target_ExceptOffset));
		}

		if (dataProjectile.TargetFocusing)
		{
			// Focusing keeps just index 0. The count check avoids RemoveRange(1, -1) on an empty
			// list.
			if (0 < list.Count)
				list.RemoveRange(1, list.Count - 1);
		}

		return list;
	}

	/// <summary>
	/// Alive units of the target team, nearest first, with no other filtering.
	/// </summary>
	public static List<AUnitBattle> GetNoneTargetList(AUnit caster, Data_Projectile dataProjectile)
	{
		var manager = caster.RpgPlayer.UnitManager;
		List<AUnitBattle> list = manager.GetAliveList(caster, dataProjectile.TargetTeamType);
		list.Sort(new InGame.Sort_Unit_Dist_Near(caster));
		return list;
	}

	/// <summary>
	/// The list is filtered in place, and the same instance is returned.
	/// </summary>
	public static List<InGame.AUnitBattle> RemoveHpLow(ref List<AUnitBattle> list, float hpParam)
	{
		list.RemoveAll((unit) =>
		{
			return unit.HPRate <= hpParam;
		});
		return list;
	}

	public static List<InGame.AUnitBattle> RemoveHpHigh(ref List<AUnitBattle> list, float hpParam)
	{
		list.RemoveAll((unit) =>
		{
			return unit.HPRate >= hpParam;
		});
		return list;
	}

	/// <summary>
	/// Drops the base unit and every unit whose x distance is within distParam, inclusive, so only
	/// farther units remain.
	/// </summary>
	public static List<InGame.AUnitBattle> RemoveDistLow(ref List<AUnitBattle> list, AUnit baseUnit, float distParam)
	{
		list.RemoveAll((unit) =>
		{
			if (baseUnit == unit)
				return true;
			return Mathf.Abs(baseUnit.LocalPosX - unit.LocalPosX) <= distParam;
		});
		return list;
	}

	/// <summary>
	/// Drops the base unit and every unit whose x distance is at or beyond distParam, so only
	/// nearer units remain.
	/// </summary>
	public static List<InGame.AUnitBattle> RemoveDistHigh(ref List<AUnitBattle> list, AUnit baseUnit, float distParam)
	{
		list.RemoveAll((unit) =>
		{
			if (baseUnit == unit)
				return true;
			return Mathf.Abs(baseUnit.LocalPosX - unit.LocalPosX) >= distParam;
		});
		return list;
	}

	public static void GetCollisonUnitList(ref List<AUnitBattle> unitList, Data_Projectile data, Vector3 worldPos)
	{
		int i = 0;
		// The index advances only when a unit is kept, because RemoveAt shifts the later units
		// down into slot i.
		while (i < unitList.Count)
		{
			if (UnitCollisonCheck(unitList[i], data, worldPos)) {
				++i;
			}
			else {
				unitList.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// pos is a copied struct, so shifting it does not touch the caller's vector. The box center
	/// moves by half the box size toward the anchor: BoundH 4 with a Bottom anchor lowers y by 2.
	/// Left and Right anchors depend on the unit's facing and are mirrored when it faces left. The
	/// box is then tested against the unit's bound using half extents.
	/// </summary>
	public static bool UnitCollisonCheck(AUnitBattle unit, Data_Projectile data, Vector3 pos)
	{
		if (data.BoundAnchor == AnchorType.Bottom) {
			pos.y -= data.BoundH * 0.5f;
		} else if (data.BoundAnchor == AnchorType.Top) {
			pos.y += data.BoundH * 0.5f;
		} else if (data.BoundAnchor == AnchorType.Left) {
			if (unit.Direction.DirectionType == DirectionType.Right) { pos.x -= data.BoundW * 0.5f; }
			else { pos.x += data.BoundW * 0.5f; }
		} else if (data.BoundAnchor == AnchorType.Right) {
			if (unit.Direction.DirectionType == DirectionType.Right) { pos.x += data.BoundW * 0.5f; }
			else { pos.x -= data.BoundW * 0.5f; }
		}

		if (Intersection.HitSquareBound(pos, data.BoundW * 0.5f, data.BoundH * 0.5f, unit.Data.Bound)) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Collects alive units whose AllyTeam differs from the reference team. Under Confuse the
	/// reference becomes the caster's EnemyTeam, so the list turns to units not on that team.
	/// </summary>
	public static List<AUnitBattle> GetEnemyList(AUnitBattle caster)
	{
		List<AUnitBattle> list = new List<AUnitBattle>();

		List<AUnitBattle> aliveList = caster.RpgPlayer.UnitManager.GetAliveList();
		TeamType nowUnitTeam = caster.Data.TeamType;
		if (caster.Buff.IsBuffState(BuffStateType.Confuse))
		{
			nowUnitTeam = caster.EnemyTeam;
		}

		for (int i = 0; i < aliveList.Count; i++)
		{
			AUnitBattle unit = aliveList[i];
			if (nowUnitTeam != unit.AllyTeam)
			{
				list.Add(unit);
			}
		}

		return list;
	}

	/// <summary>
	/// The stop point lies on the caster's side of the target, at the caster's range plus half the
	/// target's width from it. Target x 10, caster x 3, range 2 and BoundW 2 give x 7. y and z stay
	/// the caster's, so only horizontal movement is planned.
	/// </summary>
	public static Vector3 GetMovePosToTarget(AUnitBattle caster, AUnitBattle target)
	{
		float x = target.LocalPos.x;
		float y = caster.LocalPos.y;
		float z = caster.LocalPos.z;
		float num = caster.Data.UnitData.Range + (target.Data.UnitData.BoundW * 0.5f);
		if (target.LocalPosX < caster.LocalPosX)
		{
			x += num;
		}
		else
		{
			x -= num;
		}
		return new Vector3(x, y, z);
	}
	
	public static bool CheckTargetAndMoveTo(InGame.AUnitBattle unit)
	{
		InGame.AUnitBattle deafultSkillTarget = unit.Target.FindDeafultSkillTarget();
		if (deafultSkillTarget == null)
		{
			return false;
		}
		// Facing is updated toward the target even when movement is blocked, so a unit that cannot
		// move still turns.
		if (StateLimitations.CanChangeDirection(unit))
		{
			unit.Direction.UpdateScale_Target(deafultSkillTarget);
		}
		if (!StateLimitations.CanMove(unit))
		{
			return false;
		}
		if (deafultSkillTarget != null)
		{
			// A move is started only from the Stop, Straight or ToTarget states, and
			// MoveToTarget's result is returned. Every other path returns false.
			if (unit.Move.MoveState == MoveState.Stop || unit.Move.MoveState == MoveState.Straight || unit.Move.MoveState == MoveState.ToTarget)
			{
				return unit.Move.MoveToTarget(deafultSkillTarget);
			}
		}
		return false;
	}
}
