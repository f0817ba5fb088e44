using UnityEngine;

/// <summary>
/// One recycled row of UIDraggablePanel2: the row object and the data index it shows now
/// (-1 while the row is not in use).
/// </summary>
public class UIListItem
{
	public GameObject Target { get; private set; }
	public int Index { get; internal set; }

	public UIListItem(GameObject target)
	{
		Target = target;
		Index = -1;
	}
}
