/*
 * Enables or disables every alive right-team unit in deck 0's battle at once. Units added
 * afterwards are not touched.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;

public class Tutorial_Function_MonsterPause : Tutorial_Function
{
	[SerializeField]
	bool _Pause = false;

	public override void OnExecuteFunction ()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);

		List<InGame.AUnitBattle> list = rpg.UnitManager.GetAliveList (InGame.TeamType.Right);
		for (int i = 0; i < list.Count; ++ i)
		{
			list[i].Enabled = !_Pause;
		}
	}
}
