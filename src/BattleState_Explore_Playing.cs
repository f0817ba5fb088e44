/*
 * Playing state of explore mode: nothing runs per frame, the FarmingComplete event ends the stage,
 * and unit deaths are ignored.
 */
using UnityEngine;

using InGame;


public class BattleState_Explore_Playing : BattleStateInterface
{
	public BattleState_Explore_Playing(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.Playing; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Explore_Playing] {0}", _Controller.RPGPlayer.DeckID));
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{

	}

	public override void OnGameEvent(GameEvent eventType, RPG_Player rpg, params object[] args)
	{
		if (eventType == GameEvent.FarmingComplete)
		{
			// In explore mode, StageEnd detaches the heroes from the ship and broadcasts stage
			// clear.
			_Controller.SwitchState(BattleState.StageEnd);
		}
	}
}
