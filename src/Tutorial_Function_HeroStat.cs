/*
 * Forces one stat of a hero to a fixed value by rebuilding its custom stat array from freshly
 * updated stats.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_HeroStat : Tutorial_Function
{
	[SerializeField]
	int HeroID				= 0;
	[SerializeField]
	StatType _StatType		= 0;
	[SerializeField]
	float _StatValue		= 0;

	public override void OnExecuteFunction ()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);
		InGame.Unit_Hero unit = rpg.UnitManager.GetUnitByID (HeroID) as InGame.Unit_Hero;
		
		if (unit == null)
		{
			Debug.LogError("히어로를 찾을수 없습니다. ID : " + HeroID);
			return;
		}

		// CustomStat is cleared before UpdateStat, so the copy taken below comes from stats
		// recalculated with no custom array in place.
		unit.Data.CustomStat = null;
		unit.UpdateStat();

		unit.Data.CustomStat = new StatArray();
		unit.Data.CustomStat.Reset( unit.Data.Stat );		
		unit.Data.CustomStat[ _StatType ] = _StatValue;
		// Stat is written as well as CustomStat, so the new value is in effect right away.
		unit.Data.Stat[ _StatType ] = _StatValue;
	}
}
