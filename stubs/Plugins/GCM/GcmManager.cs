// Stand-in for the GCM push wrapper GcmManager, not the real one. Set-up finishes at once.
using System;

public static class GcmManager
{
	public static void Initialize(Action onComplete)
	{
		if (onComplete != null)
			onComplete();
	}
}
