/// <summary>
/// Decides the Arena result once, on entry. A time limit that has run out fails the stage.
/// Otherwise, an empty Right team clears it, and an empty Left team fails it with AllyDeath.
/// Because the enemy wipe is checked first, a wipe on both sides counts as a clear. If none holds,
/// nothing is reported.
/// </summary>
public class BattleState_Arena_StageEnd : BattleStateInterface
{
    public BattleState_Arena_StageEnd(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.StageEnd; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arena_StageEnd] {0}", _Controller.RPGPlayer.DeckID));
        }

        int left = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Left).Count;
        int right = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Right).Count;

        // Time over beats both wipes: with LimitTime 120 and battleTimer 121, the stage fails even
        // if the Right team is empty.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime > 0 &&
            _Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
        {
            OnTimeOver();
        }
        else if (right == 0)
        {
            OnDeadAllUnit(InGame.TeamType.Right);
        }
        else if (left == 0)
        {
            OnDeadAllUnit(InGame.TeamType.Left);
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
    /// Each path reports to the units before calling the game manager.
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
