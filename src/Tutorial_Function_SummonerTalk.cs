/*
 * After Delay seconds, raises the Tutorial_SummonerTalk UI event with StringTableID as its
 * argument.
 */
using UnityEngine;

using UI;
using NetCommon;
using ExcelData;

public class Tutorial_Function_SummonerTalk : Tutorial_Function
{
	[SerializeField]
	private string StringTableID = string.Empty;

	[SerializeField]
	private float	Delay = 0.0f;

	public override void OnExecuteFunction()
	{
		Invoke("DelayExecute", Delay);
	}

	private void DelayExecute()
	{
		UIEventCallback.EventCall(UIEvent.Tutorial_SummonerTalk, StringTableID);
	}
}
