// Stand-in for the easing equations of HOTween (Holoville.HOTween.Core.Easing), not the real HOTween.
using System;

namespace Holoville.HOTween.Core.Easing
{
	internal static class EaseCurves
	{
		// t runs 0..1; the result is the eased fraction (it may overshoot for Back/Elastic).
		internal static float Evaluate(EaseType ease, float t)
		{
			if (ease == EaseType.Linear || ease == EaseType.AnimationCurve)
				return t;
			int family = ((int)ease - 1) / 3;		// Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce
			int kind = ((int)ease - 1) % 3;			// In, Out, InOut
			switch (kind)
			{
				case 0: return In(family, t);
				case 1: return 1f - In(family, 1f - t);
				default: return t < 0.5f ? In(family, t * 2f) / 2f : 1f - In(family, (1f - t) * 2f) / 2f;
			}
		}

		static float In(int family, float t)
		{
			switch (family)
			{
				case 0: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case 1: case 2: case 3: case 4: return (float)Math.Pow(t, family + 1);
				case 5: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
				case 6: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
				case 7:
					if (t <= 0f || t >= 1f) return t;
					return -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * (2 * Math.PI / 3)));
				case 8: return 2.70158f * t * t * t - 1.70158f * t * t;
				default: return 1f - BounceOut(1f - t);
			}
		}

		static float BounceOut(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1f / d) return n * t * t;
			if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}
	}
}
