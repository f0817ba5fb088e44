/// <summary>
/// Runs a Boss fight. Each frame it advances battleTimer when the stage has a time limit, and moves
/// to StageEnd once that limit is passed. A unit death that empties the Right team moves to
/// WaveEnd, which leads on to the next wave; one that empties the Left team moves to StageEnd.
/// </summary>
public class BattleState_Boss_Playing : BattleStateInterface
{
    public BattleState_Boss_Playing(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.Playing; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Boss_Playing] {0}", _Controller.RPGPlayer.DeckID));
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
        // A LimitTime of 0 or less means no limit, and the timer stays where it is.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime <= 0)
            return;

        _Controller.RPGPlayer.BattleInfo.battleTimer += deltaTime;

        // The test is strictly greater: with LimitTime 90, a timer of exactly 90 keeps playing.
        if (_Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
        {
            _Controller.SwitchState(BattleState.StageEnd);
        }
    }

    public override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, params object[] args)
    {
        if (eventType == InGame.GameEvent.UnitDeath)
        {
            int leftCount = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Left).Count;
            int rightCount = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Right).Count;

            // 적군이 0명
            if (rightCount == 0)
            {
                _Controller.SwitchState(BattleState.WaveEnd);
            }
            else if (leftCount == 0)
            {
                _Controller.SwitchState(BattleState.StageEnd);
            }
        }
    }

}
