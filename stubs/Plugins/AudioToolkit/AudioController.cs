// Stand-in for the audio toolkit's AudioController, not the real toolkit. Plays no sound:
// one-shot sounds end at once, a sound played with oneShot = false (the BGM) is kept until it
// is stopped.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	static float _globalVolume = 1f;
	static readonly List<AudioObject> _playing = new List<AudioObject>();

	readonly List<AudioCategory> _categories = new List<AudioCategory> { new AudioCategory("BGM"), new AudioCategory("SFX") };

	// Makes the controller (once) and calls back when it is ready.
	public static void Create(Action onComplete)
	{
		if (!IsExist())
			new GameObject("AudioController").AddComponent<AudioController>();
		if (onComplete != null)
			onComplete();
	}

	public AudioCategory _GetCategory(string name)
	{
		return _categories.Find(c => c.Name == name);
	}

	public static AudioObject Play(string audioID)
	{
		return Play(audioID, 1f, 0f, 0f);
	}

	public static AudioObject Play(string audioID, float volume, float delay, float startTime)
	{
		return new AudioObject(audioID, volume);
	}

	public static AudioObject Play(string audioID, Transform parentObj, float volume, float delay)
	{
		return Play(audioID, volume, delay, 0f);
	}

	public static AudioObject Play(string audioID, bool oneShot)
	{
		if (oneShot)
			return Play(audioID);
		AudioObject audio = new AudioObject(audioID, 1f);
		_playing.Add(audio);
		return audio;
	}

	public static void StopAll()
	{
		foreach (AudioObject audio in _playing.ToArray())
			audio.Stop();
	}

	public static void SetGlobalVolume(float volume)
	{
		_globalVolume = volume;
	}

	internal static void Forget(AudioObject audio)
	{
		_playing.Remove(audio);
	}
}
