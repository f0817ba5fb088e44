/// <summary>
/// Passed through on the way in: it unloads unused Unity assets, resets battleTimer to zero so the
/// Playing time limit counts from this stage, and switches straight to Loading from within Start.
/// </summary>
public class BattleState_Arena_StageStart : BattleStateInterface
{
    public BattleState_Arena_StageStart(BattleStateController controller) : base(controller) { }

    public override BattleState Type { get { return BattleState.StageStart; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            UnityEngine.Debug.Log(string.Format("[BattleState_Arena_StageStart] {0}", _Controller.RPGPlayer.DeckID));
        }

        UnityEngine.Resources.UnloadUnusedAssets();

        _Controller.RPGPlayer.BattleInfo.battleTimer = 0.0f;

        _Controller.SwitchState(BattleState.Loading);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }
}
