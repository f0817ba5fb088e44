using UnityEngine;

/// <summary>
/// Keeps this object at a target's position plus an offset (HP bars over units).
/// </summary>
public class FollowTarget : MonoBehaviour
{
	public Transform _Target;
	public Vector3 _Offset;
	/// <summary>
	/// False places the object once in Init; true keeps following every frame.
	/// </summary>
	public bool _Follow;

	public void Init(Transform target, Vector3 offset, bool follow)
	{
		_Target = target;
		_Offset = offset;
		_Follow = follow;
		UpdatePosition();
	}

	void LateUpdate()
	{
		if (_Follow)
			UpdatePosition();
	}

	void UpdatePosition()
	{
		if (null == _Target)
			return;

		transform.position = _Target.position + _Offset;
	}
}
