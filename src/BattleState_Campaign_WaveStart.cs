/*
 * Starts the next campaign wave. It broadcasts the wave change and looks up the pattern for
 * waveCount + 1. After the pattern's delay it increments waveCount, spawns and places the
 * monsters, then switches to Playing. The first wave (waveCount 0 after the increment) also loads
 * both teams' models, polls until they finish, and enables and starts both teams and the camera;
 * later waves only load and enable monsters. A missing pattern or a state change during the delay
 * ends the coroutine without touching the counter.
 */
using UnityEngine;
using System.Collections;
using ExcelData;
using InGame;
using System;
using NetCommon;
using Utility;

public class BattleState_Campaign_WaveStart : BattleStateInterface
{
	public BattleState_Campaign_WaveStart(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.WaveStart; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Campaign_WaveStart] {0}", _Controller.RPGPlayer.DeckID));

		UnitBroardCastEvent.OnGotoNextWave(_Controller.RPGPlayer.UnitManager);
		Singleton<GameManagerInterface>.Instance.StartCoroutine(OnMonsterGenerated());
	}

	IEnumerator OnMonsterGenerated()
	{
		//웨이브 번호와 스테이지 번호로 스테이지 배치 데이터 찾기
		Data_StageWavePattern patternData = UnitFactory.GetStagePatternData(_Controller.RPGPlayer,
			this.BattleInfo.createInfo.indunID, this.BattleInfo.createInfo.stageID, this.BattleInfo.waveCount + 1);

		if (patternData == null)
			yield break;

		yield return new WaitForSeconds(patternData.Delay);

		if (_Controller.CurState != BattleState.WaveStart)
			yield break;

		// Incremented only after the delay and the state check, so a cancelled wave leaves the
		// counter unchanged.
		_Controller.RPGPlayer.BattleInfo.waveCount++;

		Singleton<GameManagerInterface>.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

		UnitFactory.Create_StageMonsters(
			this.BattleInfo.createInfo.indunID, this.BattleInfo.createInfo.stageID, this.BattleInfo.waveCount,
			_Controller.RPGPlayer,
			patternData);

		_Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Right);
		_Controller.RPGPlayer.UnitManager.MoveToStartPos(TeamType.Right);

		// Only wave 0 takes the full startup branch, because Loading left the heroes disabled and
		// the camera off.
		bool loadModel = _Controller.RPGPlayer.BattleInfo.waveCount != 0;
		if (loadModel == false)
		{
			_Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Right, false);
			_Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Right, false);

			_Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Left, false);

			// Polls every 0.1 seconds for up to 100 tries, about 10 seconds. If that runs out, the
			// units are enabled anyway.
			for (int i = 0; i < 100; i++)
			{
				yield return new WaitForSeconds(0.1f);

				if (_Controller.RPGPlayer.UnitManager.IsModelLoaded(TeamType.Right) == false)
					continue;

				if (_Controller.RPGPlayer.UnitManager.IsModelLoaded(TeamType.Left) == false)
					continue;

				break;
			}

			_Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Right, true);
			_Controller.RPGPlayer.UnitManager.StartUnit(TeamType.Right);//첫스폰유닛은 여기서 등장. 다음웨이브 몬스터는 Timer와 함께 자동으로 등장

			// The heroes hidden during loading are shown, placed and started only after the
			// monsters have started.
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
			_Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Right);
			_Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Right, true);
		}

		_Controller.SwitchState(BattleState.Playing);
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
	}
}
