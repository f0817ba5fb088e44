// Stand-in for Holoville.HOTween.Tweener (HOTween plug-in), not the real HOTween.
// Moves the named fields/properties of its target by reflection as HOTween's frame ticker
// advances it.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public class Tweener
	{
		class PropTween
		{
			internal FieldInfo field;
			internal PropertyInfo property;
			internal TweenParms.PropInfo info;
			internal object from;
			internal object to;
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		readonly object _target;
		readonly float _duration;
		readonly TweenParms _parms;
		readonly List<PropTween> _props = new List<PropTween>();
		float _elapsed;
		bool _started;
		bool _paused;

		internal bool isDone { get; private set; }

		internal object target { get { return _target; } }

		internal Tweener(object target, float duration, TweenParms parms)
		{
			_target = target;
			_duration = duration;
			_parms = parms;
			foreach (TweenParms.PropInfo info in parms.props)
			{
				PropTween prop = new PropTween { info = info };
				for (Type t = target.GetType(); t != null && prop.field == null && prop.property == null; t = t.BaseType)
				{
					prop.property = t.GetProperty(info.name, Members | BindingFlags.DeclaredOnly);
					if (prop.property == null)
						prop.field = t.GetField(info.name, Members | BindingFlags.DeclaredOnly);
				}
				// As the plug-in does, a name the target lacks is reported and left out.
				if (prop.field == null && prop.property == null)
					UnityEngine.Debug.LogWarning("HOTween : " + target.GetType().Name + " has no property or field " + info.name);
				else
					_props.Add(prop);
			}
		}

		public void Kill()
		{
			isDone = true;
		}

		public void Play()
		{
			_paused = false;
		}

		public void Pause()
		{
			_paused = true;
		}

		internal bool isPaused { get { return _paused; } }

		internal void Update(float deltaTime)
		{
			if (isDone || _paused)
				return;
			// A destroyed Unity target ends its tweens, as the plug-in does.
			if (_target is UnityEngine.Object && (UnityEngine.Object)_target == null)
			{
				isDone = true;
				return;
			}
			_elapsed += deltaTime;
			float time = _elapsed - _parms.delay;
			if (time < 0f)
				return;
			if (!_started)
				Startup();

			bool complete = _parms.loops >= 0 && time >= _duration * Math.Max(1, _parms.loops);
			int loop;
			float fraction;
			if (complete || _duration <= 0f)
			{
				loop = Math.Max(1, _parms.loops) - 1;
				fraction = 1f;
				complete = true;
			}
			else
			{
				loop = (int)(time / _duration);
				fraction = (time - loop * _duration) / _duration;
			}
			Apply(loop, fraction);
			if (complete)
			{
				isDone = true;
				if (_parms.onComplete != null)
					_parms.onComplete();
				if (_parms.onCompleteWParms != null)
					_parms.onCompleteWParms(new TweenEvent(_parms.onCompleteParms));
			}
		}

		void Startup()
		{
			_started = true;
			foreach (PropTween prop in _props)
			{
				Type type = prop.field != null ? prop.field.FieldType : prop.property.PropertyType;
				prop.from = prop.field != null ? prop.field.GetValue(_target) : prop.property.GetValue(_target, null);
				object end = PlugValues.ToMemberType(prop.info.endValue, type);
				prop.to = prop.info.isRelative ? PlugValues.Add(prop.from, end) : end;
			}
		}

		void Apply(int loop, float fraction)
		{
			// YoyoInverse runs exactly like Yoyo in this stub, but HOTween inverts the ease on the
			// way back.
			bool backwards = (_parms.loopType == LoopType.Yoyo || _parms.loopType == LoopType.YoyoInverse) && loop % 2 == 1;
			if (backwards)
				fraction = 1f - fraction;
			foreach (PropTween prop in _props)
			{
				EaseType ease = prop.info.easeType ?? _parms.easeType;
				float p = ease == EaseType.AnimationCurve && _parms.easeCurve != null
					? _parms.easeCurve.Evaluate(fraction)
					: EaseCurves.Evaluate(ease, fraction);
				if (_parms.loopType == LoopType.Incremental)
					p += loop;
				// Only float, Vector3 and Color members can be tweened here, because
				// PlugValues.Lerp throws for any other type. HOTween also tweens types such as
				// int, Vector2 and Quaternion.
				object value = PlugValues.Lerp(prop.from, prop.to, p);
				if (prop.field != null)
					prop.field.SetValue(_target, value);
				else
					prop.property.SetValue(_target, value, null);
			}
		}
	}
}
