/*
 * Reports the current waveCount to the game manager as cleared, then switches to WaveStart, which
 * raises the count. So wave 0 is reported cleared before wave 1 starts.
 */
using UnityEngine;

public class BattleState_Arena_WaveEnd : BattleStateInterface
{
    public BattleState_Arena_WaveEnd(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.WaveEnd; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arena_WaveEnd] {0}", _Controller.RPGPlayer.DeckID));
        }

        Utility.Singleton<InGame.GameManagerInterface>.Instance.WaveClear(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);
        _Controller.SwitchState(BattleState.WaveStart);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }
}
