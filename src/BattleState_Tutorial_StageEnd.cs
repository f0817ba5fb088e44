/*
 * Tutorial stage-end state. It checks no condition: on entry it broadcasts stage clear to the unit
 * manager and reports a stage clear to the game manager, so reaching StageEnd in this mode is
 * treated as success.
 */
using System;
using UnityEngine;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;

/// <summary>
/// 기본 상태(튜토리얼 모드)
/// </summary>
public class BattleState_Tutorial_StageEnd : BattleStateInterface
{
    public BattleState_Tutorial_StageEnd(BattleStateController controller)
    : base(controller)
    {
    }

    public override BattleState Type
    {
        get { return BattleState.StageEnd; }
    }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
            Debug.Log(string.Format("[BattleState_Tutorial_StageEnd] {0}", _Controller.RPGPlayer.DeckID));

        // There is no time-over or ally-death branch here, unlike the Mining and Training
        // versions.
        UnitBroardCastEvent.OnStageClear(_Controller.RPGPlayer.UnitManager);
        GameManager.Instance.StageClear(_Controller.RPGPlayer);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }
}
