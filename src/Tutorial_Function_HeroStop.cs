/*
 * After Delay seconds, turns a hero to face left or right and stops its movement. It logs an error
 * if the hero is missing.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_HeroStop : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;
	[SerializeField]
	float Delay	= 0.0f;
	[SerializeField]
	InGame.DirectionType Dir = InGame.DirectionType.Left;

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



		// Facing is set before stopping: Left gives scale -1, and any other direction gives 1.
		unit.Direction.UpdateScale_OnMoveDirection (Dir == InGame.DirectionType.Left ? -1.0f : 1.0f);
		unit.Move.Stop ();
	}
}
