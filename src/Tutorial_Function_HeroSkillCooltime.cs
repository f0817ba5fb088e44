/*
 * Finds a hero and then one of its skills by ID, and resets that skill's cooldown using the
 * configured ratio. Each lookup logs an error and stops if it finds nothing.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_HeroSkillCooltime : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;
	[SerializeField]
	int SkillID	= 0;
	[SerializeField]
	float Ratio	= 0.0f;

	public override void OnExecuteFunction ()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);
		InGame.Unit_Hero unit = rpg.UnitManager.GetUnitByID (HeroID) as InGame.Unit_Hero;
		
		if (unit == null)
		{
			Debug.LogError("히어로를 찾을수 없습니다. ID : " + HeroID);
			return;
		}

		InGame.Skill skill = unit.Skill.FindSkill (SkillID);

		if (skill == null)
		{
			Debug.LogError("스킬을 찾을수 없습니다. ID : " + SkillID);
			return;
		}
		
		skill.ResetCoolTimeByRatio (Ratio);
	}
}
