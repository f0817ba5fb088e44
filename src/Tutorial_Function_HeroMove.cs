/*
 * After Delay seconds, overwrites a hero's move speed stat, turns it left or right, and starts it
 * moving straight. It logs an error if the hero is missing.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_HeroMove : Tutorial_Function
{
	[SerializeField]
	int HeroID = 0;
	[SerializeField]
	int Speed = 0;
	[SerializeField]
	InGame.DirectionType Dir = InGame.DirectionType.Left;
	[SerializeField]
	float Delay = 0.0f;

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

		// Speed is written directly into the MS stat, replacing whatever value was there.
		unit.Data.Stat [StatType.MS] = Speed;
		// Left maps to a facing scale of -1; any other direction maps to 1.
		unit.Direction.UpdateScale_OnMoveDirection (Dir == InGame.DirectionType.Left ? -1.0f : 1.0f);
		unit.Move.MoveStraight ();
	}
}
