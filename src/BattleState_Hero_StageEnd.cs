using UnityEngine;
using ExcelData;
using InGame;
using Utility;

public class BattleState_Hero_StageEnd : BattleStateInterface
{
	public BattleState_Hero_StageEnd(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.StageEnd; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Hero_StageEnd] {0}", _Controller.RPGPlayer.DeckID));

		int leftAliveCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Left).Count;
		int rightAliveCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right).Count;

		// A timeout is checked first, so it counts as failure even if every enemy is dead. With a
		// limit of zero or less there is no time limit, so this branch never fires.
		if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime > 0 && _Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
		{
			OnTimeOver();
		}
		else if (rightAliveCount == 0)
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

	void OnTimeOver()
	{
		UnitBroardCastEvent.OnStageFailed(_Controller.RPGPlayer.UnitManager);
		Singleton<GameManagerInterface>.Instance.GameFailed(_Controller.RPGPlayer, GameEndType.TimeOver);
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
		}
	}
}
