/*
 * Sends Tutorial_WaveMoveNext to the battle state controller of deck 0's RPG player, which moves
 * the tutorial battle on by one wave.
 */
using UnityEngine;

using InGame;
using NetCommon;
using Utility;

public class Tutorial_Function_RPGNextWave : Tutorial_Function
{
	public override void OnExecuteFunction()
	{
		RPG_Player rpg = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(0);
		rpg.BattleStateController.OnGameEvent(GameEvent.Tutorial_WaveMoveNext, rpg);
	}
}
