// Stand-in for Holoville.HOTween.LoopType (HOTween plug-in), not the real HOTween.
namespace Holoville.HOTween
{
	public enum LoopType
	{
		Restart,
		Yoyo,
		YoyoInverse,
		Incremental
	}
}
