// Stand-in for NGUI's UIButtonColor, UIButton, UIToggle and EventDelegate, not the real NGUI.
// A tap reaches a button as NGUI's UICamera sends it: SendMessage("OnClick"), which runs the
// button's onClick list (a toggle flips and runs onChange). Colours are set at once instead of
// tweened.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color disabledColor = Color.grey;

	[SerializeField] Color mDefaultColor = Color.white;
	bool mInitDone;

	public Color defaultColor
	{
		get { if (!mInitDone) OnInit(); return mDefaultColor; }
		set { if (!mInitDone) OnInit(); mDefaultColor = value; }
	}

	protected virtual void Awake()
	{
		if (!mInitDone) OnInit();
	}

	// The tween target defaults to the button itself, and the default colour to its widget's.
	void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) mDefaultColor = widget.color;
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		Color c = shouldBeEnabled ? defaultColor : disabledColor;
		UIWidget widget = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
		if (widget != null) widget.color = c;
	}

	// A disabled button, or one whose collider is off, takes no taps.
	protected virtual void OnClick()
	{
		Collider col = GetComponent<Collider>();
		if (enabled && (col == null || col.enabled)) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mIsActive;

	// A change, by a tap or by code, runs onChange.
	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive == value) return;
			mIsActive = value;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}

[System.Serializable]
public class EventDelegate
{
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	// Calls the named parameterless method on the target, private ones included, as NGUI does.
	public bool Execute()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(mTarget, null);
				return true;
			}
		}
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}
}
