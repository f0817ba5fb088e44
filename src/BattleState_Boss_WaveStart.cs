/*
 * Starts a boss wave. It increments the wave counter, announces the wave, and looks up the wave
 * pattern for the new wave number. A coroutine then waits the pattern's delay before it spawns,
 * places and loads the monsters and switches to Playing. After the wait the coroutine checks the
 * current state again, so a state change during the delay cancels the spawn.
 */
using UnityEngine;
using System.Collections;
using ExcelData;
using InGame;
using NetCommon;
using System;
using Utility;

/// <summary>
/// 보스전은 Normal 웨이브 스타트에서 호출되지 않고 이 State를 호출함.
/// </summary>
public class BattleState_Boss_WaveStart : BattleStateInterface
{
	public BattleState_Boss_WaveStart(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.WaveStart; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Boss_WaveStart] {0}", _Controller.RPGPlayer.DeckID));

		// The counter goes up before the pattern lookup, so the pattern fetched is for the new
		// wave number. The campaign WaveStart instead looks up waveCount + 1 and increments only
		// after its delay.
		_Controller.RPGPlayer.BattleInfo.waveCount++;

		Singleton<GameManagerInterface>.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

		Data_StageWavePattern patternData = UnitFactory.GetStagePatternData(_Controller.RPGPlayer,
			this.BattleInfo.createInfo.indunID, this.BattleInfo.createInfo.stageID, this.BattleInfo.waveCount);
		Singleton<GameManagerInterface>.Instance.StartCoroutine(OnMonsterGenerated(patternData));
	}

	IEnumerator OnMonsterGenerated(Data_StageWavePattern patternData)
	{
		UnitBroardCastEvent.OnGotoNextWave(_Controller.RPGPlayer.UnitManager);

		yield return new WaitForSeconds(patternData.Delay);

		// If the controller left WaveStart during the wait, no monsters are created and the state
		// is not switched.
		if (_Controller.CurState != BattleState.WaveStart)
			yield break;

		UnitFactory.Create_StageMonsters(
			this.BattleInfo.createInfo.indunID, this.BattleInfo.createInfo.stageID, this.BattleInfo.waveCount,
			_Controller.RPGPlayer,
			patternData);

		_Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Right);
		_Controller.RPGPlayer.UnitManager.MoveToStartPos(TeamType.Right);
		_Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Right);

		//보스전 무조건 모델로드 포함.

		_Controller.SwitchState(BattleState.Playing);

		// 일반웨이브에선 mosnterBattle에서 타겟을 호출해 준다. 보스전은 별도로 타겟 호출해 줌.
		_Controller.RPGPlayer.Camera.RecalculateTargetUnit();
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
	}
}
