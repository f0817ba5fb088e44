// Stand-in for the value plug-ins of HOTween (Holoville.HOTween.Plugins), not the real HOTween:
// how float, Vector3 and Color values are interpolated.
using System;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	internal static class PlugValues
	{
		// The end value in the member's own type (a Color32 becomes a Color, an int a float).
		internal static object ToMemberType(object value, Type type)
		{
			if (value is Color32 && type == typeof(Color))
			{
				Color32 c = (Color32)value;
				return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
			}
			if (type == typeof(float) && !(value is float))
				return Convert.ToSingle(value);
			return value;
		}

		// Unclamped: from + (to - from) * p.
		internal static object Lerp(object from, object to, float p)
		{
			if (from is float)
			{
				float a = (float)from;
				return a + ((float)to - a) * p;
			}
			if (from is Vector3)
			{
				Vector3 a = (Vector3)from, b = (Vector3)to;
				return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
			}
			if (from is Color)
			{
				Color a = (Color)from, b = (Color)to;
				return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
			}
			throw new NotSupportedException("HOTween stand-in cannot tween a " + from.GetType().Name);
		}

		internal static object Add(object a, object b)
		{
			if (a is float)
				return (float)a + (float)b;
			if (a is Vector3)
			{
				Vector3 x = (Vector3)a, y = (Vector3)b;
				return new Vector3(x.x + y.x, x.y + y.y, x.z + y.z);
			}
			Color c = (Color)a, d = (Color)b;
			return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a);
		}
	}
}
