// Stand-in for Holoville.HOTween.TweenParms (HOTween plug-in), not the real HOTween.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal class PropInfo
		{
			internal string name;
			internal object endValue;
			internal bool isRelative;
			internal EaseType? easeType;
		}

		internal readonly List<PropInfo> props = new List<PropInfo>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal AnimationCurve easeCurve;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;

		public TweenParms Prop(string p_propName, object p_endVal)
		{
			return Prop(p_propName, p_endVal, false);
		}

		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
		{
			props.Add(new PropInfo { name = p_propName, endValue = p_endVal, isRelative = p_isRelative });
			return this;
		}

		public TweenParms Prop(string p_propName, ABSTweenPlugin p_plugin)
		{
			props.Add(new PropInfo { name = p_propName, endValue = p_plugin._endValue, easeType = p_plugin._easeType });
			return this;
		}

		public TweenParms Ease(EaseType p_easeType)
		{
			easeType = p_easeType;
			return this;
		}

		public TweenParms Ease(AnimationCurve p_animCurve)
		{
			easeType = EaseType.AnimationCurve;
			easeCurve = p_animCurve;
			return this;
		}

		public TweenParms Delay(float p_delay)
		{
			delay = p_delay;
			return this;
		}

		public TweenParms Loops(int p_loops)
		{
			loops = p_loops;
			return this;
		}

		public TweenParms Loops(int p_loops, LoopType p_loopType)
		{
			loops = p_loops;
			loopType = p_loopType;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
		{
			onComplete = p_function;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onCompleteWParms = p_function;
			onCompleteParms = p_funcParms;
			return this;
		}
	}
}
