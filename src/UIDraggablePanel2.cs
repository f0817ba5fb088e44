using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scroll list on an NGUI panel that makes only as many rows as the view can show (plus one line)
/// and recycles them while the panel moves: data index i is always shown by row i % rowCount,
/// so a one-line scroll refills only the rows of the line that came into view.
/// </summary>
public class UIDraggablePanel2 : MonoBehaviour
{
	public delegate void UpdateUIListItem(UIListItem item, int index);

	public enum Arrangement
	{
		Vertical,
		Horizontal,
	}

	// 행 템플릿: 호출하는 쪽이 Init 동안만 켜 둔다.
	[SerializeField] GameObject _ItemTemplate = null;
	[SerializeField] Arrangement _Arrangement = Arrangement.Vertical;
	[SerializeField] float _CellWidth = 200f;
	[SerializeField] float _CellHeight = 200f;
	// 한 줄에 놓는 행 수
	[SerializeField] int _MaxPerLine = 1;

	List<UIListItem> _Items = new List<UIListItem>();
	UpdateUIListItem _OnUpdate;
	int _Count;
	int _FirstLine = -1;
	Vector3 _StartPosition;

	void Awake()
	{
		_StartPosition = transform.localPosition;
	}

	void LateUpdate()
	{
		Refresh(false);
	}

	/// <summary>
	/// Sets the data count and fills the rows of the current position; rows are cloned from the
	/// (active) template only when more are needed than already made.
	/// </summary>
	public void Init(int count, UpdateUIListItem onUpdate)
	{
		_Count = count;
		_OnUpdate = onUpdate;

		int rowCount = Mathf.Min(count, VisibleLineCount() * PerLine);
		while (_Items.Count < rowCount)
		{
			GameObject row = Instantiate(_ItemTemplate) as GameObject;
			row.name = _ItemTemplate.name + _Items.Count;
			row.transform.parent = transform;
			row.transform.localScale = _ItemTemplate.transform.localScale;
			_Items.Add(new UIListItem(row));
		}

		_FirstLine = -1;
		Refresh(true);
	}

	/// <summary>
	/// The row showing index, or null when that index is not on a row now.
	/// </summary>
	public UIListItem FindItem(int index)
	{
		if (index < 0 || index >= _Count)
			return null;

		foreach (UIListItem item in _Items)
		{
			if (item.Index == index)
				return item;
		}
		return null;
	}

	/// <summary>
	/// Refills the row showing index; an index that is not on a row (or -1) is ignored.
	/// </summary>
	public void UpdateItemContents(int index)
	{
		UIListItem item = FindItem(index);
		if (null != item)
			_OnUpdate(item, index);
	}

	public void UpdateItemContentsAll()
	{
		foreach (UIListItem item in _Items)
		{
			if (item.Index >= 0)
				_OnUpdate(item, item.Index);
		}
	}

	public void ResetPosition()
	{
		transform.localPosition = _StartPosition;
		Refresh(false);
	}

	/// <summary>
	/// Moves the panel to a point of its scroll range, 0 = start and 1 = end on each axis.
	/// There are no scroll bars of its own, so updateScrollbars changes nothing.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		float range = Mathf.Max(0f, LineCount() * LineLength - ViewLength());
		Vector3 pos = _StartPosition;
		if (_Arrangement == Arrangement.Vertical)
			pos.y += Mathf.Clamp01(y) * range;
		else
			pos.x -= Mathf.Clamp01(x) * range;
		transform.localPosition = pos;
		Refresh(false);
	}

	int PerLine
	{
		get { return Mathf.Max(1, _MaxPerLine); }
	}

	float LineLength
	{
		get { return _Arrangement == Arrangement.Vertical ? _CellHeight : _CellWidth; }
	}

	int LineCount()
	{
		return (_Count + PerLine - 1) / PerLine;
	}

	float ViewLength()
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (null == panel)
			return 0f;
		return _Arrangement == Arrangement.Vertical ? panel.baseClipRegion.w : panel.baseClipRegion.z;
	}

	// 화면에 걸칠 수 있는 줄 수 (+1). 클리핑 크기를 모르면 전부 만든다.
	int VisibleLineCount()
	{
		float view = ViewLength();
		if (view <= 0f)
			return LineCount();
		return Mathf.CeilToInt(view / LineLength) + 1;
	}

	void Refresh(bool force)
	{
		if (null == _OnUpdate || 0 == _Items.Count)
			return;

		float scrolled = _Arrangement == Arrangement.Vertical ? transform.localPosition.y - _StartPosition.y : _StartPosition.x - transform.localPosition.x;
		int rowLines = (_Items.Count + PerLine - 1) / PerLine;
		int firstLine = Mathf.Clamp(Mathf.FloorToInt(scrolled / LineLength), 0, Mathf.Max(0, LineCount() - rowLines));
		if (!force && firstLine == _FirstLine)
			return;
		_FirstLine = firstLine;

		int first = firstLine * PerLine;
		for (int i = 0; i < _Items.Count; ++i)
		{
			int index = first + i;
			UIListItem item = _Items[index % _Items.Count];
			if (index >= _Count)
			{
				item.Index = -1;
				item.Target.SetActive(false);
				continue;
			}

			item.Target.SetActive(true);
			if (!force && item.Index == index)
				continue;

			item.Index = index;
			item.Target.transform.localPosition = CellPosition(index);
			_OnUpdate(item, index);
		}
	}

	Vector3 CellPosition(int index)
	{
		int line = index / PerLine;
		int column = index % PerLine;
		if (_Arrangement == Arrangement.Vertical)
			return new Vector3(column * _CellWidth, -line * _CellHeight, 0f);
		return new Vector3(line * _CellWidth, -column * _CellHeight, 0f);
	}
}
