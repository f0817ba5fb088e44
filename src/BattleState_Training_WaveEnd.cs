/*
 * Wave-end state: on entry it reports the cleared wave to the game manager with the current wave
 * count, then switches straight back to WaveStart. WaveStart then advances the count for the next
 * wave.
 */
using System;
using UnityEngine;

using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;


/// <summary>
/// 기본 상태(RPG 모드)
/// </summary>
public class BattleState_Training_WaveEnd : BattleStateInterface
{
    public BattleState_Training_WaveEnd(BattleStateController controller)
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
            Debug.Log(string.Format("[BattleState_Training_WaveEnd] {0}", _Controller.RPGPlayer.DeckID));

        // This is called before the switch, so the count still names the wave that was just
        // cleared.
        GameManager.Instance.WaveClear(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

        _Controller.SwitchState(BattleState.WaveStart);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }
}
