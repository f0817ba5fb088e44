/// <summary>
/// Decides the Boss result once, on entry. A time limit that has run out fails the stage.
/// Otherwise, an empty Right team clears it, and an empty Left team fails it with AllyDeath.
/// Boss_Playing sends enemy wipes to WaveEnd, so from there this state is reached on timeout or an
/// ally wipe. If no condition holds, nothing is reported.
/// </summary>
public class BattleState_Boss_StageEnd : BattleStateInterface
{
    public BattleState_Boss_StageEnd(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.StageEnd; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Boss_StageEnd] {0}", _Controller.RPGPlayer.DeckID));
        }

        int left = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Left).Count;
        int right = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Right).Count;

        // With LimitTime 100 and battleTimer 100.5, the stage fails on time whatever the team
        // counts are.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime > 0 && _Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
        {
            OnTimeOver();
        }
        else if (right == 0)
        {
            OnDeadAllUnit(InGame.TeamType.Right); //victory
        }
        else if (left == 0)
        {
            OnDeadAllUnit(InGame.TeamType.Left);//defeat
        }
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }

    private void OnTimeOver()
    {
        InGame.UnitBroardCastEvent.OnStageFailed(_Controller.RPGPlayer.UnitManager);
        Utility.Singleton<InGame.GameManagerInterface>.Instance.GameFailed(_Controller.RPGPlayer, InGame.GameEndType.TimeOver);
    }

    /// <summary>
    /// Failure and clear both report to the units before calling the game manager.
    /// </summary>
    private void OnDeadAllUnit(InGame.TeamType team)
    {
        if (team == InGame.TeamType.Left)
        {
            InGame.UnitBroardCastEvent.OnStageFailed(_Controller.RPGPlayer.UnitManager);
            Utility.Singleton<InGame.GameManagerInterface>.Instance.GameFailed(_Controller.RPGPlayer, InGame.GameEndType.AllyDeath);
        }
        else
        {
            InGame.UnitBroardCastEvent.OnStageClear(_Controller.RPGPlayer.UnitManager);
            Utility.Singleton<InGame.GameManagerInterface>.Instance.StageClear(_Controller.RPGPlayer);
        }
    }
}
