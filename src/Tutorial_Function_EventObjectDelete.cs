/*
 * After Delay seconds, releases and unregisters the event object created from the same prefab
 * path, through the create action's static registry.
 */
using UnityEngine;

public class Tutorial_Function_EventObjectDelete : Tutorial_Function
{
	[SerializeField]
	string _PrefabPath = "";
	[SerializeField]
	float Delay = 0.0f;

	public override void OnExecuteFunction ()
	{
		Invoke("DelayExecute", Delay);
	}

	void DelayExecute()
	{
		Tutorial_Function_EventObjectCreate.RemoveEntity (_PrefabPath);
	}
}
