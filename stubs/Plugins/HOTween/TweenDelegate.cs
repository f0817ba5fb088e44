// Stand-in for Holoville.HOTween.Core.TweenDelegate (HOTween plug-in), not the real HOTween.
namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}
}
