using UnityEngine;

/// <summary>
/// Like NGUI's UIGrid, but every child keeps its own size: the children are laid out one after
/// another in transform order, each advanced by the height (or width) of its widget, so title
/// rows, empty notices and team rows of different heights line up without gaps.
/// </summary>
public class UIGridFreeSize : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Arrangement
	{
		Vertical,
		Horizontal,
	}

	[SerializeField] Arrangement _Arrangement = Arrangement.Vertical;
	// 위젯이 없는 자식의 크기
	[SerializeField] float _DefaultSize = 100f;
	// 자식 사이 간격
	[SerializeField] float _Padding = 0f;
	[SerializeField] bool _HideInactive = true;

	public OnReposition onReposition;

	public void Reposition()
	{
		float offset = 0f;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (_HideInactive && !child.gameObject.activeSelf)
				continue;

			float z = child.localPosition.z;
			child.localPosition = _Arrangement == Arrangement.Vertical ? new Vector3(0f, -offset, z) : new Vector3(offset, 0f, z);
			offset += Size(child) + _Padding;
		}

		if (null != onReposition)
			onReposition();
	}

	float Size(Transform child)
	{
		UIWidget widget = child.GetComponent<UIWidget>();
		if (null == widget)
			return _DefaultSize;
		return _Arrangement == Arrangement.Vertical ? widget.height : widget.width;
	}
}
