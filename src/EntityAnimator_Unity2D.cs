/*
 * Drives a Mecanim Animator by state name, again running coroutines on
 * Singleton<GameManagerInterface>.Instance. Play leaves playback mode, plays the state and starts
 * OnPlayAnimation. After one frame, that coroutine reads layer 0's state info to choose among
 * ending at once for a loop, calling onComplete for zero length, or starting a timer for the state
 * length. Stop and Pause enter playback mode and Resume leaves it. HaveAnimation and GetDuration
 * don't query the Animator.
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

public class EntityAnimator_Unity2D : EntityAnimator 
{
	private Animator		_Animator = null;

	private string				_animationName;
	private	bool				_isPlaying				= false;
	private IEnumerator			_EnumAnimationComplete;


	protected override void OnInitialized()
	{
		_Animator = Object.GetComponent<Animator>();
		_Animator.enabled = true;

		if (null == _Animator)
			throw new System.NullReferenceException();
	}
	protected override void OnRelease()
	{
	}

	public override bool HaveAnimation( string animationName )
	{
		// Gives true for any name without checking the Animator.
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
		
        // StartPlayback and then StopPlayback leave the Animator out of playback mode, such as
        // after Stop, before the new state plays.
        _Animator.StartPlayback();
        _Animator.StopPlayback();
        // Animator.Play returns nothing, so Play gives true whenever an Animator exists.
        _Animator.Play( animationName );

		_EnumAnimationComplete = OnPlayAnimation();
		Singleton<GameManagerInterface>.Instance.StartCoroutine( _EnumAnimationComplete );


		_isPlaying				= true;

		return true;
	}


	public	override Vector3 GetBonePos( string boneName )
	{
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
		var meshList = _Animator.GetComponentsInChildren<Renderer>();
		for ( int i = 0; i < meshList.Length; ++ i )
		{
			meshList[i].material.shader	= shader;
		}
	}

	public IEnumerator OnPlayAnimation( )
	{
		yield return new WaitForEndOfFrame();

		if( _Animator.GetCurrentAnimatorStateInfo( 0 ).loop == true )
		{
			// A looping state marks the animator as not playing right away and never calls
			// onComplete.
			_isPlaying		= false;
			yield break;
		}

		// A zero-length state calls onComplete at once.
		if(_Animator.GetCurrentAnimatorStateInfo( 0 ).length == 0 )
		{
			_isPlaying		= false;

			if ( null != _onComplete)
				_onComplete( _animationName );

			yield break;
		}

		// Replaces the stored coroutine with the timer, so the next Play stops this timer.
		_EnumAnimationComplete = OnAnimationComplete(  _Animator.GetCurrentAnimatorStateInfo( 0 ).length  );
		Singleton<GameManagerInterface>.Instance.StartCoroutine( _EnumAnimationComplete );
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
		// Entering playback mode holds the Animator in place. Resume leaves playback mode with
		// StopPlayback.
		if (null != _Animator )
			_Animator.StartPlayback();

		_isPlaying		= false;
	}

	public	override void Pause()
	{
		// Pausing is the same as Stop.
		Stop();
	}

	public	override void Resume()
	{
		_isPlaying		= true;
		_Animator.StopPlayback();
	}


	public	override bool IsPlaying()
	{
		return _isPlaying;
	}

	public	override float GetDuration( string animationName )
	{
		// Not supported: it always logs a warning and gives 0.
		Debug.LogWarning ( "[CharacterAnimator_Unity2D] GetDuration is not supported \n" );
		return 0.0f;
	}
}
