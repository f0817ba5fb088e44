/*
 * Ends a camp stage as a failure. It broadcasts stage failure to the units, reports the game as
 * failed with the time-over end type, then reparents each left-team hero's object under the
 * player's transform. This state has no stage-clear path, so every entry reports failure.
 */
using UnityEngine;
using ExcelData;
using InGame;
using Utility;

/// <summary>
/// 캠프모드 웨이브 종료.
/// </summary>
public class BattleState_Camp_StageEnd : BattleStateInterface
{
	public BattleState_Camp_StageEnd(BattleStateController controller)
		: base(controller) { }

	public override BattleState Type
	{
		get { return BattleState.StageEnd; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Camp_StageEnd] {0}", _Controller.RPGPlayer.DeckID));
		
		UnitBroardCastEvent.OnStageFailed(_Controller.RPGPlayer.UnitManager);

		Singleton<GameManagerInterface>.Instance.GameFailed(_Controller.RPGPlayer, GameEndType.TimeOver);

		ShipDetachHero(_Controller.RPGPlayer);
	}

	void ShipDetachHero(RPG_Player rpg)
	{
		//배에 붙어있는 히어로 언바인드
		var heroes = rpg.UnitManager.GetList(TeamType.Left);
		for (int i = 0; i < heroes.Count; i++)
		{
			AUnitBattle hero = heroes[i];
			// Puts the hero directly under the player's transform, so it no longer follows
			// whatever object it was attached to.
			hero.GameObject.transform.parent = rpg.transform;
		}
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{

	}

	void OnDeadAllUnit(TeamType team)
	{
	}
}
