// Stand-in for the Google Play Games sign-in wrapper GPGManager, not the real one.
// Sign-in always succeeds.
using System;

public class GPGManager
{
	static GPGManager _instance;

	public static GPGManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new GPGManager();
			return _instance;
		}
	}

	public bool Authenticated { get; private set; }

	public void Authenticate(Action<bool> onComplete)
	{
		Authenticated = true;
		if (onComplete != null)
			onComplete(true);
	}
}
