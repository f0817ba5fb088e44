/*
 * Tutorial playing state. It has no timer and reacts only to unit deaths. When a monster dies and
 * it was a boss, every other living right-team monster is killed. Then it counts the living
 * right-team units in the dead unit's wave and switches to WaveEnd when that wave is empty and is
 * the current wave. Hero deaths lead to no transition here.
 */
using System;
using UnityEngine;
using ExcelData;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;


/// <summary>
/// 기본 상태(튜토리얼 모드)
/// </summary>
public class BattleState_Tutorial_Playing : BattleStateInterface
{
    public BattleState_Tutorial_Playing(BattleStateController controller)
    : base(controller)
    {
    }

    public override BattleState Type
    {
        get { return BattleState.Playing; }
    }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
            Debug.Log(string.Format("[BattleState_Tutorial_Playing] {0}", _Controller.RPGPlayer.DeckID));
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }

    public override void OnGameEvent(GameEvent eventType, RPG_Player rpg, params object[] args)
    {
        if (eventType == GameEvent.UnitDeath)
        {
            // args[0] must carry the dead unit as an AUnitBattle.
            AUnitBattle deadUnit = args[0] as AUnitBattle;

            if (deadUnit.UnitType == AUnit.Type.Monster)
            {
                // 보스 죽으면 나머지 몬스터 모두 처치
                Unit_Monster monster = deadUnit as Unit_Monster;
                Data_UnitMonster monsterData = monster.Data.UnitData as Data_UnitMonster;
                if (monsterData.MonsterType == MonsterType.Boss)
                {
                    var monsters = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right);
                    for (int i = 0; i < monsters.Count; i++)
                    {
                        // The boss itself is skipped; every other living monster is killed.
                        if (monsters[i] == monster)
                            continue;
                        monsters[i].Kill();
                    }
                }

                // Counting per wave means leftovers from other waves do not block the current one.
                // For example, with waveCount 2, a wave-2 death that leaves wave 2 empty switches
                // to WaveEnd. A death that empties wave 1 only fails the WaveID test and does
                // nothing.
                int rightCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right, deadUnit.Data.WaveID).Count;

                if (rightCount == 0 && deadUnit.Data.WaveID == _Controller.RPGPlayer.BattleInfo.waveCount)
                    _Controller.SwitchState(BattleState.WaveEnd);
            }
        }
    }
}
