/*
 * Serializable settings for a color tween from ColorFrom to ColorTo, using HOTween ease and loop
 * types.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

[System.Serializable]
public class ColorEffectUnit
{
    public float Duration;
    public EaseType EaseType;
    public int LoopCount;
    public LoopType LoopType;
    public float Delay;
    public string ID = string.Empty;
   
    public Color ColorFrom;
    public Color ColorTo;

    public ColorEffectUnit() { }
}
