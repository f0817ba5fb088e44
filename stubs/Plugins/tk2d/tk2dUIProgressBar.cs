// Stand-in for tk2dUIProgressBar (2D Toolkit plug-in), not the real tk2d. Holds its 0..1 value.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent = 0f;

	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp(value, 0f, 1f); }
	}
}
