/*
 * On a unit-creation event, a unit with no target looks for one and moves toward it; the created
 * unit is used only for the log line.
 */
using UnityEngine;


namespace InGame
{
	public class StateEvent_Unit_Create : StateEvent
	{
		public StateEvent_Unit_Create(StateController parent)
			: base(parent, CharacterEventType.Event_Unit_Create)
		{
		}

		public override void OnEvent(object arg)
		{
			AUnitBattle unit = arg as AUnitBattle;

			if (Unit.EnableLog)
			{
				Unit.Log(string.Format("StateEvent_Unit_Create {0}", unit.Data.ID));
			}

			if (_UnitBattle.Target.IsEmpty == true)
			{
				BattleUtil.CheckTargetAndMoveTo(BattleUnit);
			}
		}
	}
}
