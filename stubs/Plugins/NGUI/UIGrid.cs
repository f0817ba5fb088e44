// Stand-in for NGUI's UIGrid and UITable, not the real NGUI. Reposition lays out the children
// (in transform order, or by name when sorted) and then calls onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical }

	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// The project's grids leave no gaps for hidden children (UIWidget_Slot_Hero's stars).
	public bool hideInactive = true;
	public OnReposition onReposition;

	void Start()
	{
		Reposition();
	}

	// Each child goes to its cell, row by row (or column by column), keeping its z.
	public void Reposition()
	{
		List<Transform> list = ChildList.Get(transform, hideInactive, sorting);
		int x = 0;
		int y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (onReposition != null) onReposition();
	}
}

public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }

	public int columns = 0;
	public Direction direction = Direction.Down;
	public UIGrid.Sorting sorting = UIGrid.Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = new Vector2(0f, 0f);

	void Start()
	{
		Reposition();
	}

	// Variable-size cells, `columns` a row (0: all in one row): a child is as large as the largest widget under it (widgets centred on
	// it); a column is as wide as its widest child, a row as tall as its tallest.
	public void Reposition()
	{
		List<Transform> list = ChildList.Get(transform, hideInactive, sorting);
		int cols = columns > 0 ? columns : (list.Count > 0 ? list.Count : 1);
		int rows = (list.Count + cols - 1) / cols;
		Vector2[] size = new Vector2[list.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < list.Count; ++i)
		{
			foreach (UIWidget w in list[i].GetComponentsInChildren<UIWidget>(!hideInactive))
			{
				if (w.width > size[i].x) size[i].x = w.width;
				if (w.height > size[i].y) size[i].y = w.height;
			}
			if (size[i].x > colWidth[i % cols]) colWidth[i % cols] = size[i].x;
			if (size[i].y > rowHeight[i / cols]) rowHeight[i / cols] = size[i].y;
		}

		float xOffset = 0f;
		float yOffset = 0f;
		for (int i = 0; i < list.Count; ++i)
		{
			int x = i % cols;
			Vector3 pos = list[i].localPosition;
			pos.x = xOffset + size[i].x * 0.5f + padding.x;
			pos.y = yOffset + size[i].y * 0.5f + padding.y;
			if (direction == Direction.Down) pos.y = -pos.y;
			list[i].localPosition = pos;
			xOffset += colWidth[x] + padding.x * 2f;
			if (x == cols - 1)
			{
				xOffset = 0f;
				yOffset += rowHeight[i / cols] + padding.y * 2f;
			}
		}
	}
}

static class ChildList
{
	public static List<Transform> Get(Transform parent, bool hideInactive, UIGrid.Sorting sorting)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeInHierarchy) list.Add(t);
		}
		if (sorting == UIGrid.Sorting.Alphabetic) list.Sort((a, b) => string.Compare(a.name, b.name));
		else if (sorting == UIGrid.Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == UIGrid.Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}
}
