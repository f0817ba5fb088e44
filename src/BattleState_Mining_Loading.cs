/*
 * Loading state. On entry it clears triggers and dead units, deletes the previous stage
 * background, starts the stage BGM and begins loading the new background. When the background load
 * calls back, heroes are created on the first load only and the state switches to WaveStart.
 * Because the switch happens inside that callback, the battle stays in Loading until the
 * background is ready.
 */
using System;
using UnityEngine;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;

/// <summary>
/// 기본 상태(RPG 모드)
/// </summary>
public class BattleState_Mining_Loading : BattleStateInterface
{
    public BattleState_Mining_Loading(BattleStateController controller)
    : base(controller)
    {
    }

    public override BattleState Type
    {
        get { return BattleState.Loading; }
    }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
            Debug.Log(string.Format("[BattleState_Mining_Loading] {0}", _Controller.RPGPlayer.DeckID));

        _Controller.RPGPlayer.TriggerManager.RemoveAll();
        // Only dead units are removed, so living units stay in the unit manager.
        _Controller.RPGPlayer.UnitManager.RemoveDeadUnit();
        _Controller.RPGPlayer.BG.DeleteStageBG();

        _Controller.RPGPlayer.PlayBGM(BattleInfo.stageData.BGM_SoundID);

        // 배경
        CreateBG(() =>
        {
            CreateHeroUnit();
            _Controller.SwitchState(BattleState.WaveStart);
        });
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }

    /// <summary>
    /// Wraps LoadStageBG so that the caller's action runs when the background load reports
    /// completion.
    /// </summary>
    private void CreateBG(Action onComplete)
    {
        _Controller.RPGPlayer.BG.LoadStageBG(_Controller.RPGPlayer.BattleInfo.stageData.BGData, () =>
        {
            onComplete();
        });
    }

    private void CreateHeroUnit()
    {
        // Any other wave count skips creation and keeps the left-team units that already exist.
        if (BattleInfo.waveCount == -1)		// 첫 시작에 자기 덱 정보 로드해서 유닛들 생성
        {
            UnitFactory.Create_DeckHeroList(_Controller.RPGPlayer);

            _Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Left);
            _Controller.RPGPlayer.UnitManager.MoveToStartPos(TeamType.Left);
            _Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Left, true);

            _Controller.RPGPlayer.Camera.FindTargetUnit();
        }
    }
}
