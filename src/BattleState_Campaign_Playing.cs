/*
 * Handles unit deaths during a campaign stage. When the last left-team hero dies the stage ends.
 * When a monster dies the wave ends, but only once no monsters of its wave are alive and that wave
 * is the current one. A boss's death first kills every other living right-team monster. Update
 * calls an empty timer, so this mode has no time limit here.
 */
using UnityEngine;
using ExcelData;
using InGame;
using System.Collections.Generic;
using System;

public class BattleState_Campaign_Playing : BattleStateInterface
{
	public BattleState_Campaign_Playing(BattleStateController controller)
		: base(controller) { }

	public override BattleState Type
	{
		get { return BattleState.Playing; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Campaign_Playing] {0}", _Controller.RPGPlayer.DeckID));
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
		UpdateGameTimer(deltaTime);
	}

	void UpdateGameTimer(float deltaTime)
	{
		
	}

	public override void OnGameEvent(GameEvent eventType, RPG_Player rpg, params object[] args)
	{
		if (eventType == GameEvent.UnitDeath)
		{
			// args[0] is taken as the dead unit.
			AUnitBattle unit = args[0] as AUnitBattle;

			if (unit.UnitType == AUnit.Type.Hero)
			{
				// Counted after the death, so zero means the dying hero was the last one.
				int aliveCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Left).Count;
				if (aliveCount == 0)
				{
					_Controller.SwitchState(BattleState.StageEnd);
				}
			}
			else if (unit.UnitType == AUnit.Type.Monster)
			{
				//보스가 죽으면 나머지 몬스터 다 kill 시킴.
				Unit_Monster monster = unit as Unit_Monster;
				Data_UnitMonster monsterData = monster.Data.UnitData as Data_UnitMonster;
				if (monsterData.MonsterType == MonsterType.Boss)
				{
					List<AUnitBattle> allMonsters = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right);
					for (int idx = 0; idx < allMonsters.Count; idx++)
					{
						// The boss itself is skipped, since it is the unit whose death is being
						// handled.
						if (allMonsters[idx] == monster)
							continue;

						allMonsters[idx].Kill();
					}
				}

				// Only monsters of the dead unit's wave are counted, and a death from an earlier
				// wave never ends the current one. For example, with waveCount 2, a wave-1 monster
				// dying with none of wave 1 left does nothing.
				int aliveCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right, unit.Data.WaveID).Count;
				if (aliveCount == 0 && unit.Data.WaveID == _Controller.RPGPlayer.BattleInfo.waveCount)
				{
					_Controller.SwitchState(BattleState.WaveEnd);
				}
			}
		}
	}
}
