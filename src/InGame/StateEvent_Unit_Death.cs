/*
 * Handles a unit's death in two stages. On the death event the unit resets its model, colour,
 * buffs, projectiles and HP bar and plays the death animation. It then shifts living allies into
 * the freed lines, may start a slow-motion finish, and notifies the game manager. When the
 * fade-out event later arrives, the unit fades and is then removed, except that the last hero of a
 * team is reported dead at once without fading.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace InGame
{
	public class StateEvent_Unit_Death : StateEvent
	{
		public StateEvent_Unit_Death(StateController parent)
			: base(parent, CharacterEventType.Event_Unit_Death)
		{
		}

		public override void OnEvent(object arg)
		{
			// The argument is used only for the log and to reach the unit manager and battle info.
			AUnitBattle deathUnit = arg as AUnitBattle;

			if (Unit.EnableLog)
			{
				Unit.Log(string.Format("StateEvent_Unit_Death {0}", deathUnit.Data.ID));
			}

			BattleUnit.Model.SetDefaultModel();			// effect_dead 적용하면서 무적 효과 지워지는것 때문에
			if (StateLimitations.CanMoveStop(BattleUnit))
			{
				BattleUnit.Move.Stop();
			}
			BattleUnit.Color.Change_DefaultShader();	// 혹시 모르는 버그..
			BattleUnit.Color.SetDefaultColor();			// 색조를 살려놓지 않으면, 소환수(우산이)가 안보임.
			BattleUnit.Buff.RemoveAll();
			BattleUnit.Projectile.RemoveAll(false);
			BattleUnit.Animation.Play(AnimationType.Death);
			BattleUnit.HpBar.Destroy();
			Reposition(deathUnit);

			SlowTimerEffect();

			// 몬스터가 죽을 때 마지막 죽은 위치 정보를 저장해둔다.
			if(Unit.UnitType == AUnit.Type.Monster)
				Unit.RpgPlayer.UnitManager.MonsterLastDeathPosition = Unit.LocalPos;

			Utility.Singleton<GameManagerInterface>.Instance.UnitDeath(BattleUnit.RpgPlayer, BattleUnit);
		}

		/// <summary>
		/// Does nothing while the view is hidden. It fires when the Left team has no living units,
		/// or in a Normal dungeon when the Right team has none on the last wave: with 3 waves, that
		/// is waveCount 2. Both branches can run in the same call.
		/// </summary>
		private void SlowTimerEffect()
		{
			if (false == Unit.RpgPlayer.IsVisible)
				return;

			if(Unit.RpgPlayer.UnitManager.GetAliveCount(TeamType.Left) <= 0)
			{
				Unit.RpgPlayer.Timer.StartSlowTime();
				Unit.RpgPlayer.Camera.ZoomIn(Unit.GameObject.transform, Utility.Singleton<GameConstData>.Instance.TimeScaleEffect.cameraZoomEffect);
				Unit.RpgPlayer.PlaySound(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Sound_Finish);
				Unit.RpgPlayer.SetBGMEnable(false);
			}
 
			if (Unit.RpgPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Normal
				&& Unit.RpgPlayer.UnitManager.GetAliveCount(TeamType.Right) <= 0
				&& Unit.RpgPlayer.BattleInfo.waveCount == (Unit.RpgPlayer.BattleInfo.WaveCountTotal - 1))
			{
				Unit.RpgPlayer.Timer.StartSlowTime();
				Unit.RpgPlayer.Camera.ZoomIn(Unit.GameObject.transform, Utility.Singleton<GameConstData>.Instance.TimeScaleEffect.cameraZoomEffect);
				Unit.RpgPlayer.PlaySound(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Sound_Finish);
				Unit.RpgPlayer.SetBGMEnable(false);
			}
		}


		private void Reposition(AUnitBattle deathUnit)
		{
			// 포지션 바꿔야 한다.
			UnitManager unitManager = deathUnit.RpgPlayer.UnitManager;
			BattleInfo battleInfo = deathUnit.RpgPlayer.BattleInfo;

			List<AUnitBattle> aliveUnitList = unitManager.GetAliveList(Unit.AllyTeam);

			if (BattleUnit.Move.LineIndex == 0)
			{
				AUnitBattle upLineUnit = unitManager.GetUnitByLineIndex(Unit.AllyTeam, 2);
				AUnitBattle downLineUnit = unitManager.GetUnitByLineIndex(Unit.AllyTeam, 1);
				if (upLineUnit == null && downLineUnit == null)
					return;

				if (upLineUnit == null)
				{
					MoveUp(aliveUnitList, BattleUnit.Move.BasePosY);
				}
				else if (downLineUnit == null)
				{
					// 아래로 내려감
					MoveDown(aliveUnitList, BattleUnit.Move.BasePosY);
				}
				else if (upLineUnit.Data.UnitData.Range > downLineUnit.Data.UnitData.Range)
				{
					// 아래로 내려감
					MoveDown(aliveUnitList, BattleUnit.Move.BasePosY);
				}
				else
				{
					// 위로 올라감
					MoveUp(aliveUnitList, BattleUnit.Move.BasePosY);
				}
			}
			else 
			{
				// On any other line the shift depends on whether the dead unit stood above or
				// below its team's line center Y.
				float spawnY = 0;
				if (BattleUnit.AllyTeam == TeamType.Left)
				{
					spawnY = battleInfo.mapSetting.LeftLineCenterY;
				}
				else
				{
					spawnY = battleInfo.mapSetting.RightLineCenterY;
				}

				if (BattleUnit.Move.BasePosY > spawnY)
				{
					// 아래로 내려감
					MoveDown(aliveUnitList, BattleUnit.Move.BasePosY);
				}
				else 
				{
					// 위로 올라감
					MoveUp(aliveUnitList, BattleUnit.Move.BasePosY);
				}
			}
		}

		private void MoveDown(List<AUnitBattle> unitList, float baseY)
		{
			for (int i = 0; i < unitList.Count; i++)
			{
				// 나 자신 스킵
				if (unitList[i] == BattleUnit)
					continue;

				// 내 아래에 있는 유닛만 앞으로
				if (unitList[i].Move.BasePosY > baseY)
				{
					if(unitList[i].Move.LineIndex == 2)
					{
						unitList[i].Move.SetLineIndex(0);
					}
					else
					{
						unitList[i].Move.SetLineIndex(unitList[i].Move.LineIndex - 2);
					}

					BattleUtil.CheckTargetAndMoveTo(unitList[i]);
				}
			}
		}

		private void MoveUp(List<AUnitBattle> unitList, float baseY)
		{
			for (int i = 0; i < unitList.Count; i++)
			{
				// 나 자신 스킵
				if (unitList[i] == BattleUnit)
					continue;

				// 내 아래에 있는 유닛만 앞으로
				if (unitList[i].Move.BasePosY < baseY)
				{
					if(unitList[i].Move.LineIndex == 1)
					{
						unitList[i].Move.SetLineIndex(0);
					}
					else
					{
						unitList[i].Move.SetLineIndex(unitList[i].Move.LineIndex - 2);
					}
					BattleUtil.CheckTargetAndMoveTo(unitList[i]);
				}
			}
		}
	}

	public class StateEvent_Unit_DeathFadeOutEnd : StateEvent
	{
		public StateEvent_Unit_DeathFadeOutEnd(StateController parent)
			: base(parent, CharacterEventType.Event_Unit_DeathFadeOutEnd)
		{
		}

		public override void OnEvent(object arg)
		{
			AUnitBattle deathUnit = arg as AUnitBattle;

			if (Unit.EnableLog)
			{
				Unit.Log(string.Format("StateEvent_Unit_DeathFadeOutEnd {0}", deathUnit.Data.ID));
			}

			// Living units are counted on the dead unit's team, and the unit type is not checked.
			int aliveHero = Unit.RpgPlayer.UnitManager.GetAliveCount(deathUnit.AllyTeam);
			// When the last hero of its team dies, the death is broadcast at once, with no fade
			// and no removal from the unit manager.
			if (deathUnit.UnitType == AUnit.Type.Hero && aliveHero == 0)
			{
				UnitBroardCastEvent.OnUnitDead(BattleUnit);
				return;
			}

			// Removal from the unit manager and the broadcast both wait for the colour fade to
			// finish.
			BattleUnit.Color.PlayDeathFadeOut(OnDeathFadeOutComplete);
			BattleUnit.Shadow.SetDeathFadeOut();
		}

		private void OnDeathFadeOutComplete()
		{
			Unit.RpgPlayer.UnitManager.OnUnitDeleted(BattleUnit);
			UnitBroardCastEvent.OnUnitDead(BattleUnit);
		}
	}

}
