/*
 * Tutorial action whose execution hook performs no work.
 */
using UnityEngine;

public class Tutorial_Function_RPGCompleteIndun : Tutorial_Function
{
	public override void OnExecuteFunction ()
	{
	}
}
