/// <summary>
/// Decides and reports an Arcade stage's result once, on entry. A time limit that has run out fails
/// the stage. Otherwise, an empty Left team fails it with AllyDeath, and an empty Right team clears
/// it. Each report goes to the units first and then to the game manager. If none of the three
/// holds, nothing is reported and the state stays StageEnd, because Update and End do nothing.
/// </summary>
public class BattleState_Arcade_StageEnd : BattleStateInterface
{
    public BattleState_Arcade_StageEnd(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.StageEnd; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arcade_StageEnd] {0}", _Controller.RPGPlayer.DeckID));
        }

        int left = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Left).Count;
        int right = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Right).Count;

        // Defeat is checked before clear, as the Playing state does, so a wipe on both sides fails.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime > 0 && _Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
        {
            // With LimitTime 60 and battleTimer 60.5, the stage fails on time even if the enemy
            // team is empty; a LimitTime of 0 or less skips this test.
            OnTimeOver();
        }
        else if (left == 0)
        {
            OnDeadAllUnit(InGame.TeamType.Left);
        }
        else if (right == 0)
        {
            OnDeadAllUnit(InGame.TeamType.Right);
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
