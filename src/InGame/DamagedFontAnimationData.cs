/*
 * Serializable tuning for one damage-number text animation, keyed by Id, with an alpha range and
 * curves for movement, scale and color.
 */
using UnityEngine;
using System;

namespace InGame
{
    [Serializable]
    public class DamagedFontAnimationData
    {
        public string Id;
        public float AlphaFrom;
        public float AlphaTo = 1;

        public AnimationCurve MoveAnimation = new AnimationCurve();
        public AnimationCurve ScaleAnimation = new AnimationCurve();

        public AnimationCurve ColorAnimation = new AnimationCurve();
    }
}
