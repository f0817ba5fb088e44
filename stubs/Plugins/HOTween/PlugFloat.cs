// Stand-in for HOTween's PlugFloat, not the real HOTween. It sits in Plugins.Core because
// the callers import only that namespace.
namespace Holoville.HOTween.Plugins.Core
{
	public class PlugFloat : ABSTweenPlugin
	{
		public PlugFloat(float p_endVal, EaseType p_easeType) : base(p_endVal, p_easeType)
		{
		}
	}
}
