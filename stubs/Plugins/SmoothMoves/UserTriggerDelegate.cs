// Stand-in for SmoothMoves.UserTriggerDelegate (SmoothMoves plug-in), not the real SmoothMoves.
namespace SmoothMoves
{
	public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);
}
