/*
 * Resolves a skill hit on the owning unit. OnEvent raises the hit count, runs Process, then gives
 * the pooled hit info back to its pool, so nothing Process starts may keep that object. Process
 * works in a fixed order: it marks the unit as in battle, shakes the camera on a first hit, and
 * works out critical, damage and heal. It then stops early on immunity or a dodge; otherwise it
 * runs knockback, skill cancel, buffs, the hit animation, shield absorption and the HP changes.
 * Last it plays feedback, sends a death event if HP ran out, or else queues follow-up extra-damage
 * hits as new pooled events.
 */
using UnityEngine;
using System;


namespace InGame
{
	public class StateEvent_Skill_Hit : StateEvent
	{
		public StateEvent_Skill_Hit(StateController parent)
			: base(parent, CharacterEventType.Event_Skill_Hit)
		{
		}

		public override void OnEvent(object arg)
		{
			// arg must be a SkillHitInfo, because the direct cast throws on any other type.
			SkillHitInfo skillHitInfo = (SkillHitInfo)arg;
			// The count is raised before Process, so the first hit of this info sees 1;
			// CameraShake relies on that to shake only once.
			skillHitInfo.hitCount += 1;
			Process(skillHitInfo);
			// This runs after Process on every path, including the early returns for death,
			// immunity and dodge.
			ObjectPoolCollection.SkillHitInfo.Delete(skillHitInfo);
		}

		private void Process(SkillHitInfo skill)
		{
			// A unit that is already dead ignores the hit: no damage, buffs, effects or extra
			// hits.
			if (!BattleUnit.IsAlive)
			{
				if (Unit.EnableLog)
					Unit.Log(string.Format("StateEvent_Skill_Hit {0} But aleady dead", skill._SkillData.Id));
				return;
			}
			BattleUnit.IsBattleState = true;

			// 카메라를 흔들어준다.
			CameraShake(skill);

			bool beneficial = skill.IsBeneficial();

			// 크리티컬인지 계산(버프가 업히고 분기처리함. 대미지 계산할 때 바로 치명타 계산하면 안됨)
			bool critical = BattleFormula.CalcCritical(skill._UnitBase);

			// 데미지 계산
			int damage = BattleFormula.CalcDamage(skill, BattleUnit, critical);
			// Damage is forced to 0 in no-damage mode or when the skill's stat damage is 0,
			// whatever the formula gave; the critical flag still feeds the text and sound below.
			if (BattleInfo.noDamageMode)
				damage = 0;
			if (skill._SkillStat.Damage == 0)
				damage = 0;

			// 체력회복량 계산
			int hpHeal = BattleFormula.CalcHpHeal(skill, BattleUnit);

			// 실드 가지고 있는지 체크
			bool haveShield = BattleUnit.Buff.HaveShield();

			// HP before any change, kept only for the log line.
			int preHp = (int)BattleUnit.HP;

			// The tint plays here, before the immunity and dodge checks, so it also plays for a
			// hit that those checks then stop.
			if (damage > 0)
			{
				BattleUnit.Color.PlayDamageTint();
			}

			// 면역 체크
			if (false == beneficial && StateLimitations.CheckImmuneState(BattleUnit, skill))
			{
				return;
			}


			// Only harmful skills can be dodged; a dodge shows the avoid text and ends the hit
			// with no HP change or buffs.
			if (false == beneficial)
			{
				bool avoid = BattleFormula.CalcAvoid(BattleUnit);
				if (avoid)
				{
					BattleUnit.Effect.PlayText(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Text_Avoid, BattleUnit.Direction.DirectionType);
					return;
				}
			}

			// Records whether the unit has already been moved by this hit, so the default
			// knockback after the hit animation is not added on top of the skill's own.
			bool knockback = false;
			if (skill != null && skill._SkillData.Knockback > 0f)
			{
				if (StateLimitations.CanKnockback(BattleUnit))
				{
					KnockbackMove(skill);
					knockback = true;
				}
			}

			if (BattleUnit.IsAlive)
			{
				// The running skill is cancelled if this hit knocked the unit back, even when the
				// limits would not allow a cancel.
				if (knockback || StateLimitations.CanCancelSkill(BattleUnit, skill))
				{
					SkillCancel(skill);
				}
			}

			
			// Dot skills do not add their buffs again on each hit.
			if (skill._SkillData.SkillType != ExcelData.SkillType.DotSkill)
			{
				AddBuff(skill);
			}

			// When the hit animation plays and no skill knockback happened, the unit's own default
			// knockback is used if it is allowed.
			bool playAni = StateLimitations.CanPlayHitAnimation(BattleUnit, skill, damage);
			if (playAni)
			{
				BattleUnit.Animation.Play(AnimationType.Damaged);
				if (knockback == false && StateLimitations.CanKnockback(BattleUnit))
				{
					knockback = true;
					DefaultKnockbackMove(skill);
				}
			}

			// haveShield was read before this hit's buffs were added, so a shield added by this
			// same skill does not absorb this hit; the damage that reaches HP is what UseShield
			// returns.
			if (false == beneficial && haveShield)
			{
				damage = BattleUnit.Buff.UseShield(damage);
			}

			// Heal is applied before damage.
			BattleUnit.OnHeal(hpHeal);
			if (hpHeal > 0)
			{
				BattleUnit.HpBar.OnHeal();
			}

			BattleUnit.OnDamaged(damage);
			if(damage > 0)
				BattleUnit.HpBar.OnDamaged();

			if (Unit.EnableLog)
			{
				Unit.Log(string.Format("StateEvent_Skill_Hit SkillId:{0} Damaged:{1} Hp:{2}->{3}"
					, skill._SkillData.Id, damage, preHp, BattleUnit.HP));
			}

			PlayEffect(skill);
			BattleUtil.PlayTextDam(BattleUnit, skill, critical, damage);
			BattleUtil.PlayTextHeal(BattleUnit, skill, hpHeal);
			PlaySound(skill, critical);
			// A killing hit pushes the unit by its default knockback and sends the death event
			// with the unit itself as the argument; extra-damage skills are queued only while it
			// is still alive.
			if (!BattleUnit.IsAlive)
			{
				DefaultKnockbackMove(skill);
				BattleUnit.SendStateEvent(CharacterEventType.Event_Unit_Death, Unit);
			}
			if (BattleUnit.IsAlive)
			{
				ApplyAddDamageSkill(skill);
			}

			// In arcade dungeons, every monster hit that gets this far also launches the monster
			// airborne, using the stage's airborne id.
			if (Unit.RpgPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Arcade
				&& Unit.UnitType == AUnit.Type.Monster)
			{
				ExcelData.Data_StageInfo_Arcade stageInfo = Unit.RpgPlayer.BattleInfo.stageData as ExcelData.Data_StageInfo_Arcade;
				BattleUnit.Move.MoveAirBorne(stageInfo.AirBorneID, skill.direction);
			}

			// Hits stopped by death, immunity or a dodge never reach this notification.
			Utility.Singleton<GameManagerInterface>.Instance.UnitSkillHit(BattleUnit.RpgPlayer, BattleUnit, skill);
		}

		// 카메라 흔들어 주기
		private void CameraShake(SkillHitInfo skill)
		{ 
			// Shakes only on the first hit of this info and only for settings marked
			// FirstSkillHit.
			if(skill.hitCount != 1 || skill._CameraSetting == null)
				return;
			 
			if(skill._CameraSetting.Type != CameraShakeSetting.StartType.FirstSkillHit)
				return;
			 	 
			Unit.RpgPlayer.Camera.Shake(skill._CameraSetting);
		}


		/// <summary>
		/// Ids are comma-separated, so "101,,102" gives 101 and 102 and skips the empty entry. Each
		/// id must name an ExtDamageSkill with level-1 stats; a bad entry is logged and skipped,
		/// but a non-numeric id makes int.Parse throw.
		/// </summary>
		private void ApplyAddDamageSkill(SkillBase skill)
		{
			if (string.IsNullOrEmpty(skill._SkillData.AddDamageSkills))
				return;

			string[] skillIds = skill._SkillData.AddDamageSkills.Split(new char[] {','});
			foreach (string id in skillIds)
			{
				if (string.IsNullOrEmpty(id))
					continue;

				ExcelData.Data_ActiveSkill skillData = ExcelData.DataManager.GetSkill<ExcelData.Data_ActiveSkill>(int.Parse(id));
				if (skillData == null)
				{
					Debug.LogError(string.Format("[StateEvent_Skill_Hit] extDamage Skill Cant Find id = {0}", id));
					continue;
				}

				if (skillData.SkillType != ExcelData.SkillType.ExtDamageSkill)
				{
					Debug.LogError(string.Format("[StateEvent_Skill_Hit] Invalid Skill Type, It must be ExtDamageSkill, id = {0}", id));
					continue;
				}

				// ※ 추가 공격 스킬은 레벨에 상관없이 lv은 무조건 1로 해야하며, 셋팅된 스킬 level은 무시한다.
				ExcelData.Data_LvStatActiveSkill skillStatData = ExcelData.DataManager.Data_LvStatMiscSkill.Find(new ExcelData.TwoKey(int.Parse(id), 1));
				if (skillStatData == null)
				{
					Debug.LogError(string.Format("[StateEvent_Skill_Hit] skill stat data cant find, id={0},lv={1}", id, 1));
					continue;
				}

				// Each extra hit is a new pooled info sent back to this unit as a Skill_Hit event
				// after the skill's ShotDelay, so it goes through Process and its own extra-damage
				// list again.
				SkillHitInfo addSkill = ObjectPoolCollection.SkillHitInfo.New();
				addSkill.Init(BattleUnit, skillData, skillStatData);
				BattleUnit.SendStateEvent(CharacterEventType.Event_Skill_Hit, addSkill, skillData.ShotDelay);
			}
		}

		/// <summary>
		/// Plays HitEffect ids in order and stops at the first id that is 0 or less, so {5, 0, 7}
		/// plays only 5.
		/// </summary>
		private void PlayEffect(SkillBase skill)
		{
			for (int i = 0; i < skill._SkillData.HitEffect.Length; i++)
			{
				if (skill._SkillData.HitEffect[i] <= 0)
					return;

				BattleUnit.Effect.PlayGraphic(skill._SkillData.HitEffect[i], BattleUnit.Direction.DirectionType);
			}
		}

		private void PlaySound(SkillBase skill, bool cri)
		{
			if (cri)
			{
				Unit.RpgPlayer.PlaySound(skill._SkillData.SoundEffect_HitCritical);
			}
			else
			{
				Unit.RpgPlayer.PlaySound(skill._SkillData.SoundEffect_Hit);
			}
		}

		private void SkillCancel(SkillBase skill)
		{
			// 스킬을 중간에 취소한다.
			if (BattleUnit.Animation.AniamationType == AnimationType.Skill)
			{
				BattleUnit.Effect.StopEffectGroup(BattleUnit.Animation.AniamationName);
				BattleUnit.Animation.Play(AnimationType.Idle);

				BattleUnit.Projectile.RemoveAll(false);
			}
		}

		/// <summary>
		/// Push uses the skill direction and pull reverses it. The projectile types compare the
		/// unit's x to the hit point: a unit at 3 hit at 5 gives sub -2, so push goes Left and pull
		/// goes Right. Any other type does not move the unit.
		/// </summary>
		private void KnockbackMove(SkillHitInfo skill)
		{
			if (skill._SkillData.KnockbackDirection == ExcelData.KnockbackDirectionType.PushFromCaster)
			{
				BattleUnit.Move.MoveKnockback(skill._SkillData.Knockback, skill.direction);
			}
			else if (skill._SkillData.KnockbackDirection == ExcelData.KnockbackDirectionType.PullFromCaster)
			{
				BattleUnit.Move.MoveKnockback(skill._SkillData.Knockback, skill.direction == DirectionType.Left ? DirectionType.Right : DirectionType.Left);
			}
			else if (skill._SkillData.KnockbackDirection == ExcelData.KnockbackDirectionType.PushFromProjectile)
			{
				float sub = _UnitBattle.LocalPosX - skill.hitPosition.x;
				BattleUnit.Move.MoveKnockback(skill._SkillData.Knockback, (sub < 0) ? DirectionType.Left : DirectionType.Right);
			}
			else if (skill._SkillData.KnockbackDirection == ExcelData.KnockbackDirectionType.PullFromProjectile)
			{
				float sub = _UnitBattle.LocalPosX - skill.hitPosition.x;
				BattleUnit.Move.MoveKnockback(skill._SkillData.Knockback, (sub < 0) ? DirectionType.Right : DirectionType.Left);
			}
		}

		// 기본 스킬로 인한 넉백
		private void DefaultKnockbackMove(SkillHitInfo skill)
		{
			// 기본 넉백
			if (BattleUnit.Data.UnitData.Knockback > 0f)
			{
				// Strength comes from the unit's own data, and every direction other than Right
				// becomes Left.
				BattleUnit.Move.MoveKnockback(BattleUnit.Data.UnitData.Knockback,
					(skill.direction == DirectionType.Right) ? DirectionType.Right : DirectionType.Left);
			}
		}


		private void AddBuff(SkillBase skill)
		{
			// Buff ids and levels are paired by index, so if the two arrays differ in length no
			// buff is added at all.
			if (skill._SkillStat.BuffId.Length != skill._SkillStat.BuffLv.Length)
			{
				return;
			}

			for (int i = 0; i < skill._SkillStat.BuffId.Length; i++)
			{
				// A blocked buff is skipped on its own, and the remaining buffs are still added.
				if (false == StateLimitations.CanApplyBuff(BattleUnit, skill._SkillStat.BuffId[i]))
				{
					continue;
				}

				BattleUnit.Buff.Add(skill._SkillStat.BuffId[i], skill._SkillStat.BuffLv[i], skill._UnitBase);
			} 
		}
	}
}
