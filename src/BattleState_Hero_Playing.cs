/*
 * Runs the hero-mode fight. Each frame it adds to the battle timer and ends the stage once the
 * timer passes the stage time limit. On each unit death it ends the wave if no right-team unit is
 * alive, or the stage if no left-team unit is alive.
 */
using UnityEngine;

using InGame;

public class BattleState_Hero_Playing : BattleStateInterface
{
	public BattleState_Hero_Playing(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.Playing; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Hero_Playing] {0}", _Controller.RPGPlayer.DeckID));
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
		UpdateGameTimer(deltaTime);
	}

	void UpdateGameTimer(float deltaTime)
	{
		// A limit of zero or less means no time limit, and then the timer is not advanced at all.
		if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime <= 0)
			return;

		_Controller.RPGPlayer.BattleInfo.battleTimer += deltaTime;
		// The comparison is strictly greater. With a limit of 60, the stage ends on the first
		// frame the timer exceeds 60.
		if (_Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
		{
			_Controller.SwitchState(BattleState.StageEnd);
		}
	}

	public override void OnGameEvent(GameEvent eventType, RPG_Player rpg, params object[] args)
	{
		if (eventType == GameEvent.UnitDeath)
		{
			int leftAliveCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Left).Count;
			int rightAliveCount = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right).Count;
			// Right is checked first, so when both teams are empty the wave ends rather than the
			// stage.
			if (rightAliveCount == 0)
			{
				_Controller.SwitchState(BattleState.WaveEnd);
			}
			else if (leftAliveCount == 0)
			{
				_Controller.SwitchState(BattleState.StageEnd);
			}
		}
	}
}
