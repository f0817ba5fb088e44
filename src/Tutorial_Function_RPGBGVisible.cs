/*
 * Shows or hides deck 0's battle background; hiding also destroys the campfire through the trigger
 * manager.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_RPGBGVisible : Tutorial_Function
{
	[SerializeField]
	bool Visible	= false;

	public override void OnExecuteFunction ()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);

		rpg.BG.SetVisible (Visible);

		if (Visible == false)
		{
			rpg.TriggerManager.DestroyCampfire();
		}
	}
}
