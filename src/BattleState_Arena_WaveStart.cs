/*
 * Starts an Arena wave. It raises waveCount and reports the new number, then runs a coroutine that
 * broadcasts the move to the next wave, waits 0.2 seconds, and creates, places and loads the
 * Right-team Arena heroes. Only after that does it switch to Playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleState_Arena_WaveStart : BattleStateInterface
{
    public BattleState_Arena_WaveStart(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.WaveStart; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arena_WaveStart] {0}", _Controller.RPGPlayer.DeckID));
        }

        _Controller.RPGPlayer.BattleInfo.waveCount++;
        Utility.Singleton<InGame.GameManagerInterface>.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);
        // The game manager singleton runs the coroutine, because this class is not a
        // MonoBehaviour.
        Utility.Singleton<InGame.GameManagerInterface>.Instance.StartCoroutine(OnMonsterGenerated());
    }

    System.Collections.IEnumerator OnMonsterGenerated()
    {
        InGame.UnitBroardCastEvent.OnGotoNextWave(_Controller.RPGPlayer.UnitManager);

        // During this wait the controller is still in WaveStart, whose OnGameEvent is the base
        // no-op, so deaths are not acted on until Playing starts.
        yield return new WaitForSeconds(0.2f);

        List<NetCommon.HeroInfo> heroInfoList = new List<NetCommon.HeroInfo>();

        UnitFactory.Create_ArenaHeroList(_Controller.RPGPlayer);

        _Controller.RPGPlayer.UnitManager.MoveToStartPos(InGame.TeamType.Right);
        _Controller.RPGPlayer.UnitManager.RecalculateDistID(InGame.TeamType.Right);
        _Controller.RPGPlayer.UnitManager.LoadUnitModel(InGame.TeamType.Right, true);

        _Controller.SwitchState(BattleState.Playing);
        _Controller.RPGPlayer.Camera.RecalculateTargetUnit();
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }
}
