// Stand-in for tk2dTextMesh (2D Toolkit plug-in), not the real tk2d. Holds text and colour.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;

	public string text { get { return _text; } set { _text = value; } }

	public Color color { get { return _color; } set { _color = value; } }
}
