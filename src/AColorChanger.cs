/*
 * Gives callers one color interface over different renderers. The abstract base routes its Color
 * property through SetColor and GetColor, which each subclass maps onto its own target, and keeps
 * a separate DefaultColor that only SetDefaultColor writes. The SmoothMoves variant forwards to a
 * bone animation's mesh color. The Unity2D variant writes the color to every sprite in its array
 * and reads it back from the first one. Both do nothing on set and return white on get when their
 * target is null.
 */
using UnityEngine;

//폰트 색상만 바꾸지 않고 텍스처 등등 색상을 변경하는것만 일반화 하기 위한 클래스
public abstract class AColorChanger
{
    public Color DefaultColor { get; private set; }
    public Color Color { get { return GetColor(); } set { SetColor(value); } }

    public void SetDefaultColor(Color cr) { DefaultColor = cr; }

    public abstract void SetColor(Color cr);
    public abstract Color GetColor();
}


public class ColorChanger_SmoothMoves : AColorChanger
{
    [SerializeField] private SmoothMoves.BoneAnimation _BoneAnimation = null;   //!< 애니메이션 보관소
    
    public void SetBoneAnimation(SmoothMoves.BoneAnimation bone)
    {
        _BoneAnimation = bone;
        // Binding a bone animation also resets DefaultColor to white; nothing else in this
        // subclass sets it.
        SetDefaultColor(Color.white);
    }
    public override void SetColor(Color cr)
    {
        if(null == _BoneAnimation )
        {
            return;
        }
        
        _BoneAnimation.SetMeshColor(cr);
    }

    public override Color GetColor()
    {
        if(null == _BoneAnimation)
        {
            return Color.white;
        }
        return _BoneAnimation.mMeshColor;
    }
}

public class ColorChanger_Unity2D : AColorChanger
{
    [SerializeField] private SpriteRenderer[] _BodySprite;

    public ColorChanger_Unity2D(SpriteRenderer[] sp)
    {
        _BodySprite = sp;
    }

    public override void SetColor(Color cr)
    {
        if(null == _BodySprite)
        {
            return;
        }

        foreach(var v in _BodySprite)
        {
            v.color = cr;
        }
    }

    public override Color GetColor()
    {
        if(null == _BodySprite)
        {
            return Color.white;
        }

        return _BodySprite[0].color;
    }
}
