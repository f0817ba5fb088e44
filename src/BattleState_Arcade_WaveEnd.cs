/// <summary>
/// Start switches straight back to Playing, with no wave-clear report and no change to waveCount.
/// </summary>
public class BattleState_Arcade_WaveEnd : BattleStateInterface
{
    public BattleState_Arcade_WaveEnd(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.WaveEnd; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arcade_WaveEnd] {0}", _Controller.RPGPlayer.DeckID));
        }

        _Controller.SwitchState(BattleState.Playing);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }

    public override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, params object[] args)
    {
        if(eventType == InGame.GameEvent.UnitDeath)
        {
            InGame.AUnitBattle targetUnit = args[0] as InGame.AUnitBattle;
            // While this state is current, only the Left team is counted. A death that empties it
            // moves to StageEnd, where the loss is reported; an empty Right team triggers nothing
            // here.
            int leftCount = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Left).Count;

            // 아군이 0명
            if (leftCount == 0)
            {
                _Controller.SwitchState(BattleState.StageEnd);
            }
        }
    }
}
