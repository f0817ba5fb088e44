/*
 * Sets the visibility of tutorial-controlled UI elements. It records each setting in a static
 * table shared by all instances and broadcasts Tutorial_UIVisible with the element and the flag.
 * IsVisible answers queries from that table.
 */
using UnityEngine;

using UI;

public class Tutorial_Function_UIVisible : Tutorial_Function
{
	public enum UIElement
		{
		MainUI,
		Button_GoCamp,
		Button_TacticRemove,
		Button_TacticAdd,
		Button_HeroRemove,
		Button_HeroAdd,
		Button_Warehouse,
		SlotList_TacticSkill,
		SlotList_TacticSlot1,
		SlotList_TacticSlot2,
		SlotList_TacticSlot3,
		SlotList_TacticSlot4,
		HeroSwitch_Slot1,
		HeroSwitch_Slot2,
		HeroSwitch_Slot3,
		Lobby_RightTop,
	}

	[SerializeField]
	private UIElement _UIElement = 0;
	[SerializeField]
	private bool Visible = false;

	/// <summary>
	/// Because the table is static, a setting persists across tutorial steps and instances until it
	/// is overwritten.
	/// </summary>
	public static System.Collections.Generic.Dictionary<UIElement, bool>	_Visible = new System.Collections.Generic.Dictionary<UIElement, bool>();

	public override void OnExecuteFunction()
	{
		if(false == _Visible.ContainsKey(_UIElement))
		{
			_Visible.Add(_UIElement, Visible);
		}
		_Visible[_UIElement] = Visible;

		UIEventCallback.EventCall(UIEvent.Tutorial_UIVisible, new object[] {_UIElement, Visible});
	}

	public static bool IsVisible(UIElement elem)
	{
		if(false == _Visible.ContainsKey(elem))
		{
			// An element the tutorial has never set counts as visible.
			return true;
		}
		return _Visible[elem];

	}
}
