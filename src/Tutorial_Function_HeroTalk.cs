/*
 * After Delay seconds, looks up a string by table ID and shows it as a talk message on the hero.
 * It logs an error when the hero is missing.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_HeroTalk : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;
	[SerializeField]
	float Delay	= 0.0f;
	[SerializeField]
	string StringTableID	= "";

	public override void OnExecuteFunction ()
	{
		Invoke("DelayExecute", Delay);
	}

	void DelayExecute()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);
		InGame.Unit_Hero unit = rpg.UnitManager.GetUnitByID (HeroID) as InGame.Unit_Hero;
		
		if (unit == null)
		{
			Debug.LogError("히어로를 찾을수 없습니다. ID : " + HeroID);
			return;
		}

		// StringTableID is resolved through the data manager at call time, not when the action is
		// configured.
		unit.Talk.SetMessage ( ExcelData.DataManager.GetString(StringTableID) );
	}
}
