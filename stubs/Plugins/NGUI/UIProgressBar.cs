// Stand-in for NGUI's UIProgressBar, UISlider and UIInput, not the real NGUI. They hold the value;
// nothing is drawn.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	// Redraws the bar's foreground at once; there is nothing to redraw here.
	public void ForceUpdate() { }
}

public class UISlider : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; }
	}

	// The older name for value.
	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
