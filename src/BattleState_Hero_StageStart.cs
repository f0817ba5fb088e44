/*
 * Starts a hero-mode stage: it unloads unused assets, resets the battle timer and goes to Loading.
 */
using UnityEngine;
using ExcelData;
using InGame;

public class BattleState_Hero_StageStart : BattleStateInterface
{
	public BattleState_Hero_StageStart(BattleStateController controller)
		: base(controller) { }

	public override BattleState Type
	{
		get { return BattleState.StageStart; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Hero_StageStart] {0}", _Controller.RPGPlayer.DeckID));

		Resources.UnloadUnusedAssets();
		// Reset here so time from a previous stage does not count toward the limit that Playing
		// and StageEnd check.
		_Controller.RPGPlayer.BattleInfo.battleTimer = 0f;
		_Controller.SwitchState(BattleState.Loading);
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
	}
}
