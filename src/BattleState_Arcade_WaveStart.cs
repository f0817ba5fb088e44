/// <summary>
/// Starts the next Arcade wave: it raises waveCount by one, tells the game manager the new number,
/// switches to Playing and then recalculates the camera target.
/// </summary>
public class BattleState_Arcade_WaveStart : BattleStateInterface
{
    public BattleState_Arcade_WaveStart(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.WaveStart; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arcade_WaveStart] {0}", _Controller.RPGPlayer.DeckID));
        }

        // For example, waveCount 2 becomes 3 and StartWave receives 3.
        _Controller.RPGPlayer.BattleInfo.waveCount++;
        Utility.Singleton<InGame.GameManagerInterface>.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

        _Controller.SwitchState(BattleState.Playing);
        // Runs after Playing's Start has returned, so Playing is already current when the camera
        // target is recalculated.
        _Controller.RPGPlayer.Camera.RecalculateTargetUnit();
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
            // Same rule as in WaveEnd: only a Left-team wipe is acted on here.
            int leftCount = _Controller.RPGPlayer.UnitManager.GetAliveList(InGame.TeamType.Left).Count;

            // 아군이 0명
            if (leftCount == 0)
            {
                _Controller.SwitchState(BattleState.StageEnd);
            }
        }
    }
}
