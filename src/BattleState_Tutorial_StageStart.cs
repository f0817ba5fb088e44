/*
 * Tutorial stage-start state. On entry it logs and switches straight to Loading. Unlike the Mining
 * and Training versions, it neither unloads unused assets nor resets the battle timer.
 */
using System;
using UnityEngine;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;

/// <summary>
/// 기본 상태(튜토리얼 모드)
/// </summary>
public class BattleState_Tutorial_StageStart : BattleStateInterface
{
    public BattleState_Tutorial_StageStart(BattleStateController controller)
    : base(controller)
    {
    }

    public override BattleState Type
    {
        get { return BattleState.StageStart; }
    }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
            Debug.Log(string.Format("[BattleState_Tutorial_StageStart] {0}", _Controller.RPGPlayer.DeckID));

        // Tutorial Playing has no timer, so nothing here depends on battleTimer.
        _Controller.SwitchState(BattleState.Loading);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }
}
