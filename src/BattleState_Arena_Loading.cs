/// <summary>
/// Prepares an Arena stage. It removes dead units and the previous background, starts the stage BGM
/// and loads the new background asynchronously. When that load calls back, the allied deck heroes
/// are created if needed and the flow moves to WaveStart.
/// </summary>
public class BattleState_Arena_Loading : BattleStateInterface
{
    public BattleState_Arena_Loading(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.Loading; } }


    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arena_Loading] {0}", _Controller.RPGPlayer.DeckID));
        }

        _Controller.RPGPlayer.UnitManager.RemoveDeadUnit();
        _Controller.RPGPlayer.BG.DeleteStageBG();

        _Controller.RPGPlayer.PlayBGM(this.BattleInfo.stageData.BGM_SoundID);

        // The state stays Loading until LoadStageBG calls its callback.
        CreateBG(()=> 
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
        _Controller.RPGPlayer.BG.LoadStageBG(_Controller.RPGPlayer.BattleInfo.stageData.BGData, ()=> 
        {
            onComplete();
        });
    }

    private void CreateHeroUnit()
    {
        // Heroes are built only while waveCount is -1. WaveStart then raises it, for example from
        // -1 to 0, so a later load with waveCount 0 or more skips creation.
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
