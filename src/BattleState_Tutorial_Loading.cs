/*
 * Tutorial loading state. On entry it clears triggers and every unit, starts the stage BGM and
 * deletes the old background before loading the new one. When the load calls back, a coroutine on
 * the game manager waits one frame. On the first load it then creates deck heroes and support
 * heroes, disables the left team's units, their game objects and the camera, and switches to
 * WaveStart. The switch sits inside the first-load branch, so for any other wave count the state
 * stays in Loading.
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
public class BattleState_Tutorial_Loading : BattleStateInterface
{
    public BattleState_Tutorial_Loading(BattleStateController controller)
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
            Debug.Log(string.Format("[BattleState_Tutorial_Loading] {0}", _Controller.RPGPlayer.DeckID));

        _Controller.RPGPlayer.TriggerManager.RemoveAll();
        // Living units are cleared too, so no earlier units remain when the heroes are created.
        _Controller.RPGPlayer.UnitManager.RemoveAll();	// 모든 유닛 삭제
        _Controller.RPGPlayer.PlayBGM(BattleInfo.stageData.BGM_SoundID);
        _Controller.RPGPlayer.BG.DeleteStageBG();

        // 배경
        CreateBG(OnCompleteLoadBG);
    }

    /// <summary>
    /// This is the background-load callback. It hands hero creation to a coroutine so the one-frame
    /// wait can happen.
    /// </summary>
    private void OnCompleteLoadBG()
    {
        GameManager.Instance.StartCoroutine(CreateHeroUnit());
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }

    private void CreateBG(Action onComplete)
    {
        _Controller.RPGPlayer.BG.LoadStageBG(_Controller.RPGPlayer.BattleInfo.stageData.BGData, () =>
        {
            onComplete();
        });
    }

    private IEnumerator CreateHeroUnit()
    {
        yield return 0; // 한프레임 쉬어주자
        if (BattleInfo.waveCount == -1)		// 첫 시작에 자기 덱 정보 로드해서 유닛들 생성
        {
            // 히어로
            UnitFactory.Create_DeckHeroList(_Controller.RPGPlayer);

            // 서폿
            UnitFactory.Create_SupportHeroList(_Controller.RPGPlayer);

            // The heroes are created but left inactive and hidden, with the camera off, when
            // WaveStart begins.
            _Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Left, false);
            _Controller.RPGPlayer.UnitManager.EnableGameObject(TeamType.Left, false);
            _Controller.RPGPlayer.Camera.Enabled = false;

            _Controller.SwitchState(BattleState.WaveStart);
        }
    }
}
