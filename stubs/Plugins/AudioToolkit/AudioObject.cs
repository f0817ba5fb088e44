// Stand-in for the audio toolkit's AudioObject, not the real toolkit. Plays no sound; it holds
// what was asked of it.
public class AudioObject
{
	readonly string _audioID;
	readonly float _volume;

	internal AudioObject(string audioID, float volume)
	{
		_audioID = audioID;
		_volume = volume;
	}

	bool _paused;

	public void Pause()
	{
		_paused = true;
	}

	public void Pause(float fadeOutTime)
	{
		_paused = true;
	}

	public void Unpause(float fadeInTime)
	{
		_paused = false;
	}

	public void Stop()
	{
		AudioController.Forget(this);
	}
}
