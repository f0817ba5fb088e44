/*
 * Freezes or resumes all scaled time by setting Time.timeScale to 0 or 1.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_GameAllStop : Tutorial_Function
{
	[SerializeField]
	bool Stop = false;

	public override void OnExecuteFunction ()
	{
		Time.timeScale = Stop ? 0.0f : 1.0f;
	}
}
