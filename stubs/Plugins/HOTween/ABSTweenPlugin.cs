// Stand-in for Holoville.HOTween.Plugins.Core.ABSTweenPlugin (HOTween plug-in), not the real HOTween.
namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
		internal object _endValue;
		internal EaseType? _easeType;

		protected ABSTweenPlugin(object endValue, EaseType easeType)
		{
			_endValue = endValue;
			_easeType = easeType;
		}
	}
}
