// Stand-in for Holoville.HOTween.HOTween (HOTween plug-in), not the real HOTween.
// Its hidden ticker object is made on first use and advances every tween once a frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween : MonoBehaviour
	{
		static HOTween _ticker;
		static readonly List<Tweener> _tweens = new List<Tweener>();

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (_ticker == null)
			{
				// A reset engine destroyed the ticker: tweens of the old world go with it.
				_tweens.Clear();
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				_ticker = go.AddComponent<HOTween>();
			}
			Tweener tweener = new Tweener(p_target, p_duration, p_parms);
			_tweens.Add(tweener);
			return tweener;
		}

		public static int Play()
		{
			int count = 0;
			foreach (Tweener tweener in _tweens)
			{
				if (tweener.isPaused)
				{
					tweener.Play();
					count++;
				}
			}
			return count;
		}

		public static int Kill(object p_target)
		{
			int count = 0;
			foreach (Tweener tweener in _tweens)
			{
				if (!tweener.isDone && tweener.target == p_target)
				{
					tweener.Kill();
					count++;
				}
			}
			return count;
		}

		void Update()
		{
			foreach (Tweener tweener in _tweens.ToArray())
				tweener.Update(Time.deltaTime);
			_tweens.RemoveAll(t => t.isDone);
		}
	}
}
