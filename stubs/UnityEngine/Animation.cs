// Stand-in for Unity's animation and audio components (Animation, AnimationState, AnimationClip,
// Animator, AudioSource, AudioClip, AudioListener), not the real engine: they hold play/stop state;
// nothing moves or sounds.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		string _playing;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		/// <summary>
		/// Nothing here ends a clip, so this stays true until Stop, whereas Unity's Animation stops
		/// a non-looping clip at its end.
		/// </summary>
		public bool isPlaying { get { return _playing != null; } }
		public AnimationState this[string name] { get { return _states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public int GetClipCount() { return _states.Count; }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }
		public void AddClip(AnimationClip clip, string newName) { _states[newName] = new AnimationState { clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default }; }
		public void RemoveClip(string clipName) { _states.Remove(clipName); }
		public bool Play() { return Play(clip != null ? clip.name : null); }
		public bool Play(string animation)
		{
			if (animation == null || (!_states.ContainsKey(animation) && (clip == null || clip.name != animation))) return false;
			_playing = animation;
			return true;
		}
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		/// <summary>
		/// Both CrossFade overloads switch at once with no blend, where Unity fades over the given
		/// length.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { _playing = null; }
		public void Stop(string name) { if (_playing == name) _playing = null; }
		public bool IsPlaying(string name) { return _playing == name; }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return _states.Values.GetEnumerator(); }
	}

	public struct AnimatorStateInfo
	{
		public float length { get; internal set; }
		public bool loop { get; internal set; }
		public float normalizedTime { get; internal set; }
		public int nameHash { get; internal set; }
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> _params = new Dictionary<string, object>();
		string _state;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public float playbackTime { get; set; }
		public bool isPlayingBack { get; private set; }
		/// <summary>
		/// Uses .NET string hashing, so values differ from Unity's fixed per-name hashes and must
		/// not be compared with hashes taken from Unity.
		/// </summary>
		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { _state = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { _state = stateName; }
		public void SetInteger(string name, int value) { _params[name] = value; }
		public int GetInteger(string name) { return _params.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { _params[name] = value; }
		public float GetFloat(string name) { return _params.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetBool(string name, bool value) { _params[name] = value; }
		public bool GetBool(string name) { return _params.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetTrigger(string name) { _params[name] = true; }
		public void ResetTrigger(string name) { _params.Remove(name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// Always reports the state as finished (normalizedTime 1, length 0), so a wait for
			// normalizedTime >= 1 passes at once; Unity reports real progress.
			return new AnimatorStateInfo { nameHash = StringToHash(_state), normalizedTime = 1f, length = 0f, loop = false };
		}
		public void StartPlayback() { isPlayingBack = true; }
		public void StopPlayback() { isPlayingBack = false; }
		public void Rebind() { }
		public void Update(float deltaTime) { }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int frequency { get; set; } = 44100;
		public int channels { get; set; } = 2;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public int priority { get; set; } = 128;
		/// <summary>
		/// isPlaying stays true until Stop or Pause, unlike Unity, which clears it when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
