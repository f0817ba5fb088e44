/// <summary>
/// Prepares a Boss stage. It clears all triggers, removes dead units and the old background, starts
/// the stage BGM and loads the new background. Once that load calls back, allied deck heroes are
/// created if needed and the flow moves to WaveStart.
/// </summary>
public class BattleState_Boss_Loading : BattleStateInterface
{
    public BattleState_Boss_Loading(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.Loading; } }


    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Boss_Loading] {0}", _Controller.RPGPlayer.DeckID));
        }

        _Controller.RPGPlayer.TriggerManager.RemoveAll();

        _Controller.RPGPlayer.UnitManager.RemoveDeadUnit();
        _Controller.RPGPlayer.BG.DeleteStageBG();

        _Controller.RPGPlayer.PlayBGM(this.BattleInfo.stageData.BGM_SoundID);

        // Nothing here waits for the load; the state stays Loading until LoadStageBG calls its
        // callback.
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

    private void CreateBG(System.Action onComplete)
    {
        _Controller.RPGPlayer.BG.LoadStageBG(_Controller.RPGPlayer.BattleInfo.stageData.BGData, () =>
        {
            onComplete();
        });
    }

    private void CreateHeroUnit()
    {
        // Creation happens only while waveCount is -1, for example before the first WaveStart
        // raises it to 0.
        if (this.BattleInfo.waveCount == -1)
        {
            UnitFactory.Create_DeckHeroList(_Controller.RPGPlayer);

            _Controller.RPGPlayer.UnitManager.RecalculateDistID(InGame.TeamType.Left);
            _Controller.RPGPlayer.UnitManager.MoveToStartPos(InGame.TeamType.Left);
            _Controller.RPGPlayer.UnitManager.LoadUnitModel(InGame.TeamType.Left, true);
            _Controller.RPGPlayer.Camera.FindTargetUnit();
        }
    }
}
