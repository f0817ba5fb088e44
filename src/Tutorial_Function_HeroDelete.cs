/*
 * Removes a hero from deck 0's battle, either directly through its unit manager or by sending the
 * unit a death event. It logs an error when the hero is not found.
 */
using UnityEngine;

public class Tutorial_Function_HeroDelete : Tutorial_Function
{
	[SerializeField]
	int HeroID	= 0;
	[SerializeField]
	bool RemoveDirect = false;

	public override void OnExecuteFunction ()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);
		InGame.Unit_Hero unit = rpg.UnitManager.GetUnitByID (HeroID) as InGame.Unit_Hero;
		
		if (unit == null)
		{
			Debug.LogError("히어로를 찾을수 없습니다. ID : " + HeroID);
			return;
		}

		// RemoveDirect calls the owning unit manager's delete handler; otherwise the unit receives
		// Event_Unit_Death through its state events.
		if (RemoveDirect)
		{
			((InGame.AUnitBattle) unit).RpgPlayer.UnitManager.OnUnitDeleted(unit);
		}
		else
		{
			unit.SendStateEvent(InGame.CharacterEventType.Event_Unit_Death, unit);
		}		
	}
}
