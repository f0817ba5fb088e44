// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UITexture, UILabel), not the real NGUI.
// They hold what the code sets and reads; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value < 2 ? 2 : value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value < 2 ? 2 : value; }
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	// Marks the widget for a redraw; there is nothing to redraw here.
	public void SetDirty() { }

	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	// Sizes the widget to its texture, as NGUI does.
	public override void MakePixelPerfect()
	{
		if (mTexture != null)
		{
			width = mTexture.width;
			height = mTexture.height;
		}
	}
}

public class UILabel : UIWidget
{
	// No font is loaded: printedSize counts characters and lines at this size.
	const int FontSize = 16;

	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Vector2 printedSize
	{
		get
		{
			if (mText.Length == 0) return new Vector2(0f, 0f);
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines) if (line.Length > longest) longest = line.Length;
			return new Vector2(longest * FontSize / 2, lines.Length * FontSize);
		}
	}
}
