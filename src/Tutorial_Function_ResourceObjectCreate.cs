/*
 * After Delay seconds, spawns a prefab from Resources and plays one of its bone animations. If
 * _RemoveAnimationFinished is set, it destroys the instance once that animation's length has
 * passed. The instance is named after its prefab path, and this is how RemoveEntity finds it
 * again.
 */
using UnityEngine;

using UI;
using NetCommon;
using ExcelData;

public class Tutorial_Function_ResourceObjectCreate : Tutorial_Function
{
	[SerializeField]
	private string _PrefabPath = string.Empty;
	[SerializeField]
	private bool _RemoveAnimationFinished = false;
	[SerializeField]
	private string _Animation = string.Empty;
	[SerializeField]
	private Vector3 _PosOffset = Vector3.zero;

	[SerializeField]
	private float	Delay = 0.0f;
	
	public override void OnExecuteFunction()
	{
		Invoke("DelayExecute", Delay);
	}

	private GameObject	_IntroMovie = null;
	private void DelayExecute()
	{
		GameObject prefab = Resources.Load<GameObject>(_PrefabPath);
		if(null == prefab)
		{
			Debug.LogError(string.Format("튜토리얼 리소스 오브젝트 로드 실패 {0}", _PrefabPath));
			return;
		}

		_IntroMovie = Instantiate(prefab) as GameObject;
		// Naming the instance by its path is what lets RemoveEntity, and the delete function, find
		// it later by name.
		_IntroMovie.gameObject.name = _PrefabPath;
		_IntroMovie.transform.localPosition = _PosOffset;
		
		_IntroMovie.GetComponent<SmoothMoves.BoneAnimation>().Play(_Animation);
		float animTime = _IntroMovie.GetComponent<SmoothMoves.BoneAnimation>()[_Animation].length;		
		// Remove is scheduled whether or not the flag is set, but it only destroys the instance
		// when the flag is set.
		Invoke("Remove", animTime);
	}

	private void Remove()
	{
		if(_RemoveAnimationFinished)
		{
			RemoveEntity(_PrefabPath);
			_IntroMovie = null;
		}
	}

	public static void RemoveEntity(string path)
	{
		// Destroys only the first active object whose name matches; any further matches are left
		// in place.
		foreach (GameObject go in GameObject.FindObjectsOfType<GameObject>())
		{
			if (go.name == path)
			{
				Destroy (go);
				return;
			}
		}
	}
}
