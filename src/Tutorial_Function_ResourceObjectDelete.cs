/*
 * After Delay seconds, destroys the first object named _PrefabPath, which is the name
 * ResourceObjectCreate gives to the instances it spawns.
 */
using UnityEngine;

using UI;
using NetCommon;
using ExcelData;

public class Tutorial_Function_ResourceObjectDelete : Tutorial_Function
{
	[SerializeField]
	private string _PrefabPath = string.Empty;

	[SerializeField]
	private float	Delay = 0.0f;
	
	public override void OnExecuteFunction()
	{
		Invoke("DelayExecute", Delay);
	}

	private void DelayExecute()
	{
		Tutorial_Function_ResourceObjectCreate.RemoveEntity(_PrefabPath);
	}
}
