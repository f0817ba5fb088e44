// Stand-in for SmoothMoves.UserTriggerEvent (SmoothMoves plug-in), not the real SmoothMoves.
namespace SmoothMoves
{
	public class UserTriggerEvent
	{
		public string tag;
	}
}
