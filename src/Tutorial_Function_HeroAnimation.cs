/*
 * After Delay seconds, finds the hero by ID in deck 0's battle and plays the named animation on
 * it. If no such hero exists, it logs an error.
 */
using UnityEngine;

public class Tutorial_Function_HeroAnimation : Tutorial_Function
{
	[SerializeField]
	int HeroID				= 0;
	[SerializeField]
	string Animation		= "";
	[SerializeField]
	float Delay				= 0.0f;

	public override void OnExecuteFunction ()
	{
		Invoke("DelayExecute", Delay);
	}

	void DelayExecute()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);
		// The as cast yields null for a unit that is not a hero, which takes the same error path
		// as a missing ID.
		InGame.Unit_Hero unit = rpg.UnitManager.GetUnitByID (HeroID) as InGame.Unit_Hero;

		if (unit == null)
		{
			Debug.LogError("히어로를 찾을수 없습니다. ID : " + HeroID);
			return;
		}

		unit.Animation.Play (InGame.AnimationType.None, Animation);
	}
}
