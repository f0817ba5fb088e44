/*
 * Reports the current waveCount to the game manager as cleared and switches to WaveStart.
 * Boss_Playing enters this state whenever the Right team is emptied, so each enemy wipe there is
 * reported here as a cleared wave.
 */
using UnityEngine;

public class BattleState_Boss_WaveEnd : BattleStateInterface
{
    public BattleState_Boss_WaveEnd(BattleStateController controller) : base(controller) { }
     
    public override BattleState Type { get { return BattleState.WaveEnd; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Boss_WaveEnd] {0}", _Controller.RPGPlayer.DeckID));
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
