/*
 * Ends an explore stage as a clear. Each left-team hero is reparented from its ship slot back
 * under the player's transform, then stage clear is broadcast to the units. Unlike the other
 * modes, no result is reported to the game manager here.
 */
using UnityEngine;
using ExcelData;
using InGame;

/// <summary>
/// 탐험모드 웨이브 종료.
/// </summary>
public class BattleState_Explore_StageEnd : BattleStateInterface
{
	public BattleState_Explore_StageEnd(BattleStateController controller)
		: base(controller) { }

	public override BattleState Type
	{
		get { return BattleState.StageEnd; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Explore_StageEnd] {0}", _Controller.RPGPlayer.DeckID));
		
		ShipRepositionHeros(_Controller.RPGPlayer);
		UnitBroardCastEvent.OnStageClear(_Controller.RPGPlayer.UnitManager);
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{

	}

	void ShipRepositionHeros(RPG_Player rpg)
	{
		//배에 붙어있는 히어로 언바인드
		var heroes = rpg.UnitManager.GetList(TeamType.Left);
		for (int i = 0; i < heroes.Count; i++)
		{
			AUnitBattle hero = heroes[i];
			hero.GameObject.transform.parent = rpg.transform;
		}
	}
}
