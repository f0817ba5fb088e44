/*
 * Stage-end state. On entry it works out the result from the shared battle info and alive counts,
 * and reports it. The time limit is checked first. Then an empty right team means a stage clear,
 * and an empty left team means a failure for ally death. Each outcome broadcasts a matching event
 * to the unit manager and calls the game manager.
 */
using System;
using UnityEngine;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;

/// <summary>
/// 기본 상태(RPG 모드)
/// </summary>
public class BattleState_Mining_StageEnd : BattleStateInterface
{
    public BattleState_Mining_StageEnd(BattleStateController controller)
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
            Debug.Log(string.Format("[BattleState_Mining_StageEnd] {0}", _Controller.RPGPlayer.DeckID));

        int leftCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Left).Count;
        int rightCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right).Count;

        // This repeats the test Playing uses to leave, so a timeout takes precedence even if a
        // team is also empty.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime > 0 && _Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
        {
            OnTimeOver();
            return;
        }

        // Right is checked before left, so if both teams are wiped it counts as a clear. If no
        // condition holds, Start reports nothing.
        if (rightCount == 0)
        {
            OnDeadAllUnit(TeamType.Right);
            return;
        }

        if (leftCount == 0)
        {
            OnDeadAllUnit(TeamType.Left);
            return;
        }
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }

    private void OnTimeOver()
    {
        UnitBroardCastEvent.OnStageFailed(_Controller.RPGPlayer.UnitManager);
        GameManager.Instance.GameFailed(_Controller.RPGPlayer, GameEndType.TimeOver);
    }

    /// <summary>
    /// Only TeamType.Left is treated as a loss; any other team value reports a stage clear.
    /// </summary>
    private void OnDeadAllUnit(TeamType team)
    {
        if (team == TeamType.Left)
        {
            UnitBroardCastEvent.OnStageFailed(_Controller.RPGPlayer.UnitManager);
            GameManager.Instance.GameFailed(_Controller.RPGPlayer, GameEndType.AllyDeath);
        }
        else
        {
            UnitBroardCastEvent.OnStageClear(_Controller.RPGPlayer.UnitManager);
            GameManager.Instance.StageClear(_Controller.RPGPlayer);
        }
    }
}
