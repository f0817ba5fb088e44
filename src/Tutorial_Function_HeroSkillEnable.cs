/*
 * Sets the Enabled flag of a hero's skill component in deck 0's battle, and logs an error when the
 * hero is not found.
 */
using UnityEngine;

public class Tutorial_Function_HeroSkillEnable : Tutorial_Function
{
	[SerializeField]
	int HeroID		= 0;
	[SerializeField]
	bool Enable	= false;

	public override void OnExecuteFunction ()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);
		InGame.Unit_Hero unit = rpg.UnitManager.GetUnitByID (HeroID) as InGame.Unit_Hero;
		
		if (unit == null)
		{
			Debug.LogError("히어로를 찾을수 없습니다. ID : " + HeroID);
			return;
		}
		
		unit.Skill.Enabled = Enable;
	}
}
