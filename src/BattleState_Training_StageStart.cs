/*
 * Stage-start state. On entry it unloads unused assets, resets the shared battle timer and
 * switches straight to Loading.
 */
using System;
using UnityEngine;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;

/// <summary>
/// 기본 상태(RPG 모드)
/// </summary>
public class BattleState_Training_StageStart : BattleStateInterface
{
    public BattleState_Training_StageStart(BattleStateController controller)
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
            Debug.Log(string.Format("[BattleState_Training_StageStart] {0}", _Controller.RPGPlayer.DeckID));

        Resources.UnloadUnusedAssets();
        // The timer is only ever added to by Playing and WaveStart, so this reset makes the time
        // limit count from the start of this stage.
        _Controller.RPGPlayer.BattleInfo.battleTimer = 0.0f;
        _Controller.SwitchState(BattleState.Loading);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }
}
