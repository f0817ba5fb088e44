// Stand-in for NGUI's UIPanel, UIScrollView, SpringPanel and UIRoot, not the real NGUI.
// Nothing is clipped or drawn; they hold what the code sets and reads.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}

public class UIScrollView : MonoBehaviour
{
	// Without drawn content there are no bounds to drag within, so both only keep their NGUI names.
	public void ResetPosition() { }

	public void Scroll(float delta) { }
}

public class SpringPanel : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	protected virtual void OnEnable() { list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }
}
