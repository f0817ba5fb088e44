// Stand-in for SmoothMoves.AnimationClipSM_Lite (SmoothMoves plug-in), not the real SmoothMoves.
using System;

namespace SmoothMoves
{
	[Serializable]
	public class AnimationClipSM_Lite
	{
		public string animationName;
	}
}
