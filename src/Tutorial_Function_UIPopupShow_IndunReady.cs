/*
 * Raises the DeckGoReady UI event with deck 0's info and _IndunID as its arguments.
 */
using UnityEngine;

using UI;
using ExcelData;

public class Tutorial_Function_UIPopupShow_IndunReady : Tutorial_Function
{
	[SerializeField]
	private int _IndunID = 0;
	
	public override void OnExecuteFunction()
	{		
		UIEventCallback.EventCall(UIEvent.DeckGoReady, NetCommon.NetDataContainer.GetDeckInfo(0), _IndunID);		
	}
}
