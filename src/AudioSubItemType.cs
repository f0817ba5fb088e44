using UnityEngine;

/// <summary>
/// Clip is a leaf item, while Item nests further sub-items.
/// </summary>
public enum AudioSubItemType
{
	/// <summary>
	/// normal audio clip with weight attribute
	/// </summary>
	Clip,

	/// <summary>
	/// audio item with subitems
	/// </summary>
	Item,
}
