/*
 * Abstract MonoBehaviour base; each tutorial action overrides its single OnExecuteFunction hook.
 */
using UnityEngine;

public abstract class Tutorial_Function : MonoBehaviour {

	public abstract void OnExecuteFunction ();
}
