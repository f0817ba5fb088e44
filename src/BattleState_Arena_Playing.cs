/// <summary>
/// Runs an Arena fight. Each frame it advances battleTimer when the stage has a time limit. Any
/// unit death that leaves either team with no living units moves to StageEnd, which works out the
/// result.
/// </summary>
public class BattleState_Arena_Playing : BattleStateInterface
{
    public BattleState_Arena_Playing(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.Playing; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arena_Playing] {0}", _Controller.RPGPlayer.DeckID));
        }
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {

        UpdateGameTimer(deltaTime);
    }

    private void UpdateGameTimer(float deltaTime)
    {
        // A LimitTime of 0 or less means no limit, and the timer is then not advanced at all.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime <= 0)
            return;

        _Controller.RPGPlayer.BattleInfo.battleTimer += deltaTime;

        // The test is strictly greater: with LimitTime 90, a timer of exactly 90 keeps playing and
        // 90.01 ends the stage.
        if (_Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
        {
            _Controller.SwitchState(BattleState.StageEnd);
        }
    }

    public override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, params object[] args)
    {
        if(eventType == InGame.GameEvent.UnitDeath)
        {
            // Both counts are read after the death has been applied, and a wipe on either side
            // sends the same switch; StageEnd decides who won.
            int leftCount = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Left).Count;
            int rightCount = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Right).Count;

            // 적군이 0명
            if (rightCount == 0)
            {
                _Controller.SwitchState(BattleState.StageEnd);
            }
            else if(leftCount == 0)
            {
                _Controller.SwitchState(BattleState.StageEnd);
            }
        }
    }
}
