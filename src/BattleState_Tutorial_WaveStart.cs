/*
 * Tutorial wave-start state. On entry it advances the wave counter, notifies the game manager,
 * starts this player's dialog and launches a coroutine that spawns and places the wave's monsters
 * after the pattern delay. Each frame, Update drives the dialog controller. Nothing here switches
 * to Playing, so the battle stays in WaveStart after the monsters appear, with the dialog still
 * updating.
 */
using System;
using UnityEngine;
using System.Collections;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;


/// <summary>
/// 기본 상태(튜토리얼 모드)
/// </summary>
public class BattleState_Tutorial_WaveStart : BattleStateInterface
{
    public BattleState_Tutorial_WaveStart(BattleStateController controller)
    : base(controller)
    {
    }

    public override BattleState Type
    {
        get { return BattleState.WaveStart; }
    }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
            Debug.Log(string.Format("[BattleState_Tutorial_WaveStart] {0}", _Controller.RPGPlayer.DeckID));
			
        // The counter is incremented first so StartWave, the pattern lookup and the spawn all use
        // the new wave number.
        _Controller.RPGPlayer.BattleInfo.waveCount += 1;

        GameManager.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

        // 대화 진행 -> 현재 코드의 호환성을 위해, 몬스터보다 먼저 생성시킴. 사실은 몬스터 생성이 먼저야 함.
        DialogController dialogController = InGame.DialogController.GetController(_Controller.RPGPlayer);
        // The dialog is started before the pattern lookup, so it is already running through the
        // spawn delay.
        dialogController.StartDialog();

        Data_StageWavePattern patternData = UnitFactory.GetStagePatternData(_Controller.RPGPlayer, BattleInfo.createInfo.indunID, BattleInfo.createInfo.stageID, BattleInfo.waveCount);
        GameManager.Instance.StartCoroutine(OnMonsterGenerated(patternData));
    }

    public override void Update(float deltaTime)
    {
        // The dialog controller is fetched for this player on every frame and advanced by
        // deltaTime.
        InGame.DialogController.GetController(_Controller.RPGPlayer).Update(deltaTime);
    }

    private IEnumerator OnMonsterGenerated(Data_StageWavePattern patternData)
    {
        UnitBroardCastEvent.OnGotoNextWave(_Controller.RPGPlayer.UnitManager);

        yield return new WaitForSeconds(patternData.Delay);

        // If the battle left WaveStart during the delay, no monsters are spawned.
        if (_Controller.CurState != BattleState.WaveStart)
            yield break;

        UnitFactory.Create_StageMonsters(BattleInfo.createInfo.indunID,
            BattleInfo.createInfo.stageID,
            BattleInfo.waveCount,
            _Controller.RPGPlayer,
            patternData);

        _Controller.RPGPlayer.UnitManager.RecalculateDistID(InGame.TeamType.Right);
        _Controller.RPGPlayer.UnitManager.MoveToStartPos(InGame.TeamType.Right);

        // This is the last step; the coroutine ends after loading the models without changing
        // state.
        _Controller.RPGPlayer.UnitManager.LoadUnitModel(InGame.TeamType.Right, true);
    }

    public override void End()
    {
    }
}
