/*
 * Raises the Guide_UIEvent contents event, carrying the configured GuideUIEvent value, to
 * registered UI listeners.
 */
using UnityEngine;

public class Tutorial_Function_Guide_UIEvent : Tutorial_Function
{
	[SerializeField]
	Contents_Guide.GuideUIEvent _UIEvent = Contents_Guide.GuideUIEvent.BattleDeck_From_Adventure;

	public override void OnExecuteFunction ()
	{
		UI.UIContentsUpdater.EventCall (Contents_Guide.Event.Guide_UIEvent, _UIEvent);
	}
}
