/*
 * Runs the wave-start state of a tutorial battle. Start broadcasts the next-wave event and starts
 * a coroutine on the game manager singleton. That coroutine looks up the next wave's pattern,
 * waits for its delay, spawns the monsters and then switches the controller to Playing. If the
 * state changed during the delay, the spawn is abandoned. The wave whose count becomes 0 after the
 * increment also loads and waits for both teams' models before starting the units and the camera.
 */
using System.Collections;
using UnityEngine;
using InGame;

public class BattleState_Tutorial_WaveStart : BattleStateInterface
{
    public BattleState_Tutorial_WaveStart(BattleStateController controller)
        : base(controller)
    {
    }

    public override BattleState Type { get { return BattleState.WaveStart; } }

	public override void Start()
	{
		// The log is written only when the RPG message flag is on.
		if(GameApplication.LogRPGMessage) Debug.Log(string.Format("[BattleState_Tutorial_WaveStart] {0}", _Controller.RPGPlayer.DeckID));
		UnitBroardCastEvent.OnGotoNextWave(_Controller.RPGPlayer.UnitManager);
		// The coroutine is hosted by the game manager singleton, so it keeps running after Start
		// returns.
		Utility.Singleton<GameManagerInterface>.Instance.StartCoroutine(OnMonsterGenerated());
	}

	/// <summary>
	/// The pattern is looked up for waveCount + 1, the wave about to start; the count itself is
	/// only incremented after the delay and the state check pass.
	/// </summary>
	private IEnumerator OnMonsterGenerated()
	{
		ExcelData.Data_StageWavePattern patternData = UnitFactory.GetStagePatternData(_Controller.RPGPlayer, BattleInfo.createInfo.indunID, BattleInfo.createInfo.stageID, BattleInfo.waveCount + 1);

		// With no pattern the coroutine ends without calling SwitchState, so the controller stays
		// in WaveStart.
		if(patternData == null)
		{
			yield break;
		}

		// wait for spawn time
		yield return new WaitForSeconds(patternData.Delay);

		// Another state may have taken over during the delay; in that case nothing is spawned and
		// the wave count is left unchanged.
		if(_Controller.CurState != BattleState.WaveStart)
		{
			yield break;
		}

		// create monsters
		++_Controller.RPGPlayer.BattleInfo.waveCount;
		Utility.Singleton<GameManagerInterface>.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);
		UnitFactory.Create_StageMonsters(BattleInfo.createInfo.indunID, BattleInfo.createInfo.stageID, BattleInfo.waveCount, _Controller.RPGPlayer, patternData);
		_Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Right);
		_Controller.RPGPlayer.UnitManager.MoveToStartPos(TeamType.Right);
        // Only true when the count was -1 before the increment. This branch loads models without
        // enabling them, waits, then enables and starts both teams and the camera; later waves
        // only load and enable the right team.
        if (_Controller.RPGPlayer.BattleInfo.waveCount == 0)
        {
            _Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Right, false);
            _Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Right, false);
            _Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Left, false);

            // The loop polls every 0.1 s for at most 100 checks (about 10 s). It leaves early once
            // both teams report loaded models; on timeout the code below still runs.
            int maxCheckTime = 100;
            for (int i = 0; i < maxCheckTime; ++i)
            {
                yield return new WaitForSeconds(0.1f);

                if (!_Controller.RPGPlayer.UnitManager.IsModelLoaded(TeamType.Right))
                    continue;
                if (!_Controller.RPGPlayer.UnitManager.IsModelLoaded(TeamType.Left))
                    continue;

                break;
            }

            // Right-team units are enabled and started first; the left team then has its
            // GameObject enabled, its distance IDs recalculated and its units moved to the start
            // position before they start.
            _Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Right, true);
            _Controller.RPGPlayer.UnitManager.StartUnit(TeamType.Right);
            _Controller.RPGPlayer.UnitManager.EnableGameObject(TeamType.Left, true);
            _Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Left, true);
            _Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Left);
            _Controller.RPGPlayer.UnitManager.MoveToStartPos(TeamType.Left);
            _Controller.RPGPlayer.UnitManager.StartUnit(TeamType.Left);
            _Controller.RPGPlayer.Camera.Enabled = true;
            _Controller.RPGPlayer.Camera.FindTargetUnit();
        }
        else
        {
            // Model Load
            _Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Right, true);
            _Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Right, true);
        }
        // Both branches end here, so Playing is entered only after a wave has actually been
        // spawned.
        _Controller.SwitchState(BattleState.Playing);
	}

    public override void End()
    {
	}
	public override void Update(float deltaTime)
	{
    }
}
