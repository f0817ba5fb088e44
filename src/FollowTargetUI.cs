using UnityEngine;

/// <summary>
/// Keeps a UI widget over a world object: the world point seen by the world camera is placed at
/// the same viewport point of the UI camera.
/// </summary>
public class FollowTargetUI : MonoBehaviour
{
	public Camera _UICamera;
	public Camera _WorldCamera;
	public Transform _Target;
	public Vector3 _Offset;
	/// <summary>
	/// False places the widget once in Init; true keeps following every frame.
	/// </summary>
	public bool _Follow;

	public void Init(Camera uiCamera, Camera worldCamera, Transform target, Vector3 offset, bool follow)
	{
		_UICamera = uiCamera;
		_WorldCamera = worldCamera;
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
		if (null == _Target || null == _UICamera || null == _WorldCamera)
			return;

		Vector3 viewport = _WorldCamera.WorldToViewportPoint(_Target.position + _Offset);
		Vector3 pos = _UICamera.ViewportToWorldPoint(viewport);
		// The UI stays on its own plane.
		pos.z = transform.position.z;
		transform.position = pos;
	}
}
