// Stand-in for Holoville.HOTween.Core.TweenEvent (HOTween plug-in), not the real HOTween.
namespace Holoville.HOTween.Core
{
	public class TweenEvent
	{
		readonly object[] _parms;

		internal TweenEvent(object[] parms)
		{
			_parms = parms;
		}

		public object[] parms { get { return _parms; } }
	}
}
