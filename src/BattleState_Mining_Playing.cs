/*
 * Playing state. Each frame, if the stage has a time limit, it advances the shared battle timer
 * and moves to StageEnd once the limit is passed. On every unit death it counts the living units
 * on each team. It switches to WaveEnd when the right team is empty, or to StageEnd when the left
 * team is empty.
 */
using System;
using UnityEngine;
using ExcelData;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;


/// <summary>
/// 기본 상태(RPG 모드)
/// </summary>
public class BattleState_Mining_Playing : BattleStateInterface
{
    public BattleState_Mining_Playing(BattleStateController controller)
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
            Debug.Log(string.Format("[BattleState_Mining_Playing] {0}", _Controller.RPGPlayer.DeckID));
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
        UpdateGameTimer(deltaTime);
    }

    private void UpdateGameTimer(float deltaTime)
    {
        // A LimitTime of zero or less means there is no limit. The timer is then never advanced,
        // so StageEnd's time-over test stays false.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime <= 0)
            return;

        _Controller.RPGPlayer.BattleInfo.battleTimer += deltaTime;
        // The test is strictly greater than. With a LimitTime of 60, the switch fires on the first
        // frame the timer exceeds 60, not at exactly 60.
        if (_Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
            _Controller.SwitchState(BattleState.StageEnd);
    }

    public override void OnGameEvent(GameEvent eventType, RPG_Player rpg, params object[] args)
    {
        if (eventType == GameEvent.UnitDeath)
        {
            int leftCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Left).Count;
            int rightCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right).Count;

            // The right team is checked first, so if both teams become empty at the same death,
            // the wave counts as cleared.
            if (rightCount == 0)
            {
                _Controller.SwitchState(BattleState.WaveEnd);
                return;
            }

            if (leftCount == 0)
                _Controller.SwitchState(BattleState.StageEnd);
        }
    }
}
