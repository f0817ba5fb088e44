/*
 * Starts a campaign stage by unloading unused assets and going straight to Loading; the state does
 * nothing per frame.
 */
using UnityEngine;
using ExcelData;
using InGame;

public class BattleState_Campaign_StageStart : BattleStateInterface
{
	public BattleState_Campaign_StageStart(BattleStateController controller)
		: base(controller) { }

	public override BattleState Type
	{
		get { return BattleState.StageStart; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Campaign_StageStart] {0}", _Controller.RPGPlayer.DeckID));

		// Unloading runs before Loading so the previous stage's unused assets can be freed before
		// new ones load.
		Resources.UnloadUnusedAssets();
		_Controller.SwitchState(BattleState.Loading);
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
	}
}
