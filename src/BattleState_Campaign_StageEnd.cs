using UnityEngine;
using ExcelData;
using InGame;
using Utility;

/// <summary>
/// 캠페인 웨이브 종료
/// </summary>
public class BattleState_Campaign_StageEnd : BattleStateInterface
{
	public BattleState_Campaign_StageEnd(BattleStateController controller)
		: base(controller) { }

	public override BattleState Type
	{
		get { return BattleState.StageEnd; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Campaign_StageEnd] {0}", _Controller.RPGPlayer.DeckID));

		int leftAliveCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Left).Count;
		// Only the current wave's monsters count, as the Playing state clears a wave by them, so one
		// left from an earlier wave does not hold up the end of the last wave.
		int rightAliveCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right, _Controller.RPGPlayer.BattleInfo.waveCount).Count;
		
		// Right-team deaths are checked first, so a tie where both teams are dead counts as a
		// clear.
		if (rightAliveCount == 0)
		{
			OnDeadAllUnit(TeamType.Right);
		}
		else if (leftAliveCount == 0)
		{
			OnDeadAllUnit(TeamType.Left);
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
		/*
		game common end signal.
		0 : left team dead. // 적이 이김. 게임에서 짐.
		1 : right team dead. // 내가 이김. 게임에서중.
		 * */

		if (team == TeamType.Left)
		{
			UnitBroardCastEvent.OnStageFailed(_Controller.RPGPlayer.UnitManager);
			Singleton<GameManagerInterface>.Instance.GameFailed(_Controller.RPGPlayer, GameEndType.AllyDeath);
		}
		else
		{
			UnitBroardCastEvent.OnStageClear(_Controller.RPGPlayer.UnitManager);
			Singleton<GameManagerInterface>.Instance.StageClear(_Controller.RPGPlayer);

			OnClearResource();
		}
	}

	public override void OnGameEvent(GameEvent eventType, RPG_Player rpg, params object[] args)
	{
	}

	void OnClearResource()
	{
	}
}
