/*
 * Pauses or resumes deck 0's RPG player: when Pause is true its updates are turned off, and when
 * it is false they are turned back on.
 */
using UnityEngine;

using InGame;
using NetCommon;
using Utility;

public class Tutorial_Function_RPGPause : Tutorial_Function
{
	[SerializeField]
	private bool Pause = false;

	public override void OnExecuteFunction()
	{
		RPG_Player rpg = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(0);
		rpg.SetEnableUpdate(!Pause);
	}
}
