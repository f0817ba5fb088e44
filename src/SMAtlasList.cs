using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On a SmoothMoves model prefab: the atlas the model was built with and the skins (other
/// atlases of the same layout) it can swap to, found by the name of the atlas material.
/// </summary>
public class SMAtlasList : MonoBehaviour
{
	public SmoothMoves.TextureAtlas _Original;
	public List<SmoothMoves.TextureAtlas> _Skins = new List<SmoothMoves.TextureAtlas>();

	public SmoothMoves.TextureAtlas FindSkin(string name)
	{
		for (int i = 0; i < _Skins.Count; ++i)
		{
			if (null != _Skins[i] && null != _Skins[i].material && _Skins[i].material.name == name)
				return _Skins[i];
		}
		return null;
	}
}
