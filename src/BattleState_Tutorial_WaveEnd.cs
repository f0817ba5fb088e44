using System;
using UnityEngine;

using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;


/// <summary>
/// 기본 상태(튜토리얼 모드)
/// </summary>
public class BattleState_Tutorial_WaveEnd : BattleStateInterface
{
    /// <summary>
    /// Wave-end state for tutorial mode: reports the clear and waits for a Tutorial_WaveMoveNext
    /// event.
    /// </summary>
    public BattleState_Tutorial_WaveEnd(BattleStateController controller)
    : base(controller)
    {
    }

    public override BattleState Type
    {
        get { return BattleState.WaveEnd; }
    }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
            Debug.Log(string.Format("[BattleState_Tutorial_WaveEnd] {0}", _Controller.RPGPlayer.DeckID));

        // Unlike the other modes, there is no automatic switch here. The next step waits for
        // MoveNext.
        GameManager.Instance.WaveClear(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }

    /// <summary>
    /// 다음 웨이브로 이동할 수 있는 조건이 만족하면, 다음 웨이브로 이동
    /// </summary>
    public void MoveNext()
    {
        // 조건 만족의 의미는, 대화 구간이 끝났는지나 창이 닫혔는지 등...

        // 다음 웨이브 시작
        if (_Controller.RPGPlayer.BattleInfo.waveCount + 1 >= _Controller.RPGPlayer.BattleInfo.WaveCountTotal)
            _Controller.SwitchState(BattleState.StageEnd);
        else
            _Controller.SwitchState(BattleState.WaveStart);
    }

    /// <summary>
    /// Tutorial_WaveMoveNext is the only event handled.
    /// </summary>
    public override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, params object[] args)
    {
        if (eventType == InGame.GameEvent.Tutorial_WaveMoveNext)
        {
            MoveNext();
        }
    }
}
