/*
 * Drives a legacy Animation component, running its coroutines on
 * Singleton<GameManagerInterface>.Instance rather than on _Mono. Play starts OnPlayAnimation,
 * which waits one frame and then checks the clip's wrap mode. For a Once clip it either calls
 * onComplete at once for a zero-length clip or starts OnAnimationComplete to wait the clip length.
 * Both stages are stored in _EnumAnimationComplete, so the next Play stops whichever one is
 * running. IsPlaying reports the locally kept _isPlaying flag, not the component's state.
 */
using UnityEngine;
using SmoothMoves;
using UnityEngine.Rendering;
using Utility;
using InGame;
using System;
using System.Collections;
using System.Collections.Generic;
using Vector3 = UnityEngine.Vector3;

public class EntityAnimator_Unity : EntityAnimator 
{
	private Animation		_Animator = null;

	private string				_animationName;
	/// <summary>
	/// Set true by Play and Resume, and false by Stop, Pause or the finish timer. For a looping
	/// clip it stays true until Stop or Pause.
	/// </summary>
	private	bool				_isPlaying				= false;
	private AnimationClip		_CurAnimation;
	private IEnumerator			_EnumAnimationComplete;

	protected override void OnInitialized()
	{
		_Animator = Object.GetComponent<Animation>();
		_Animator.enabled = true;
		if (null == _Animator)
			throw new System.NullReferenceException();
	}
	protected override void OnRelease()
	{
	}

	public override bool HaveAnimation( string animationName )
	{
		if( null == _Animator.GetClip( animationName ) )
		{
			Debug.LogError( string.Format("[EntityAnimator_SmoothMoves] Play {0} Failed - animationClipList", animationName )  );
			return false ;
		}

		return true;
	}

	public override bool Play(string animationName, System.Action<string> onComplete)
	{
		if (null == _Animator)
			return false;

		_onComplete				= onComplete;
		_animationName			= animationName;

		// The last play's finish timer is stopped, so it cannot finish this animation early.
		if ( null != _EnumAnimationComplete )
			Singleton<GameManagerInterface>.Instance.StopCoroutine( _EnumAnimationComplete );

		var res = _Animator.Play( animationName );
		if ( true == res )
		{
			_CurAnimation = _Animator.GetClip( animationName );
			// Stored so that the next Play can stop this coroutine.
			_EnumAnimationComplete = OnPlayAnimation();
			Singleton<GameManagerInterface>.Instance.StartCoroutine( _EnumAnimationComplete );
			_isPlaying		= true;
			return true;
		}
		return false;
	}


	public	override Vector3 GetBonePos( string boneName )
	{
		// The bone is looked up by name under the Animation's transform. Unlike the SmoothMoves
		// version, this returns a world position.
		var trans = _Animator.transform.FindChild( boneName );
		if ( null != trans )
			return trans.position;
		return Vector3.zero;
	}

	public	override Transform GetBoneTransform( string boneName )
	{
		var trans = _Animator.transform.FindChild( boneName );
		return trans;
	}

	public override void ChangeShader( Shader shader )
	{
			// Reading renderer.material gives this renderer its own material copy, so other
			// objects keep their shader.
			_Animator.renderer.material.shader	= shader;
	}

	public IEnumerator OnPlayAnimation( )
	{
		yield return new WaitForEndOfFrame();

		// The clip's own wrapMode decides this, so looping clips leave _isPlaying true and never
		// call onComplete.
		if( _CurAnimation.wrapMode != WrapMode.Once )
			yield break;

		if(_CurAnimation.length == 0.0f )
		{
			_isPlaying		= false;

			if ( null != _onComplete)
				_onComplete( _animationName );

			yield break;
		}

		// Replaces the stored outer coroutine with this timer, so Play stops the timer rather than
		// the finished outer stage.
		_EnumAnimationComplete = OnAnimationComplete(  _CurAnimation.length  );
		Singleton<GameManagerInterface>.Instance.StartCoroutine( _EnumAnimationComplete );


		yield break;
	}

	private IEnumerator OnAnimationComplete( float duration )
	{
		yield return new WaitForSeconds( duration);

		_isPlaying		= false;

		if ( null != _onComplete)
			_onComplete( _animationName );
	}


	public	override void Stop()
	{
		if (null != _Animator )
		{
			_Animator.Stop();
		}

		_isPlaying		= false;
	}

	// Pausing holds the clip where it is, so Resume goes on with the same clip.
	public	override void Pause()
	{
		if (null != _Animator )
			_Animator.enabled	= false;

		// The finish timer keeps running, so onComplete can still fire while paused.
		_isPlaying		= false;
	}

	public	override void Resume()
	{
		_isPlaying		= true;
		_Animator.enabled	= true;
	}


	public	override bool IsPlaying()
	{
		return _isPlaying;
	}

	public	override float GetDuration( string animationName )
	{
		var clip = _Animator.GetClip( animationName );
		// An unknown clip gives 0.
		if( null == clip )
			return 0.0f;
		return clip.length;
	}
}
