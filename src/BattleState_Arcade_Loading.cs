/*
 * Prepares a wave's stage. It clears leftover triggers, dead units and the previous background,
 * starts the stage music, then loads the stage background. Hero creation and the switch to
 * WaveStart happen only in the background-load callback, so the heroes exist before the next state
 * begins. The BG loader runs that callback on every path, including an empty path or a background
 * that is already present, so the state never stalls here.
 */
using System;
using UnityEngine;
using ExcelData;
using InGame;

public class BattleState_Arcade_Loading : BattleStateInterface
{
    public BattleState_Arcade_Loading(BattleStateController controller)
        : base(controller)
    { }

    public override BattleState Type { get { return BattleState.Loading; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            Debug.Log(string.Format("[BattleState_Arcade_Loading] {0}", _Controller.RPGPlayer.DeckID));
        }

        // These clear-ups must finish before LoadStageBG, which returns at once without loading if
        // an old background is still present.
        this._Controller.RPGPlayer.TriggerManager.RemoveAll();
        this._Controller.RPGPlayer.UnitManager.RemoveDeadUnit();
        this._Controller.RPGPlayer.BG.DeleteStageBG();

        _Controller.RPGPlayer.PlayBGM(this.BattleInfo.stageData.BGM_SoundID);

        // The heroes are created and the state switched from inside the callback, so nothing
        // advances until the background is ready.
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

    private void CreateBG(Action onComplete)
    {
        this._Controller.RPGPlayer.BG.LoadStageBG(
            _Controller.RPGPlayer.BattleInfo.stageData.BGData, () =>
            {
                onComplete();
            });
    }

    private void CreateHeroUnit()
    {
        // A waveCount of -1 makes this pass build the left-team deck heroes, place them, load
        // their models and give the camera a target. Any other value keeps the existing heroes.
        if (this.BattleInfo.waveCount == -1)
        {
            UnitFactory.Create_DeckHeroList(_Controller.RPGPlayer);
            _Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Left);
            _Controller.RPGPlayer.UnitManager.MoveToStartPos(TeamType.Left);
            _Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Left, true);
            _Controller.RPGPlayer.Camera.FindTargetUnit();
        }
    }
}
