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
	private	bool				_isPlaying				= false;
	private AnimationClip		_CurAnimation;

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

		var res = _Animator.Play( animationName );
		if ( true == res )
		{
			_CurAnimation = _Animator.GetClip( animationName );
			Singleton<GameManagerInterface>.Instance.StartCoroutine( OnPlayAnimation() );
			_isPlaying		= true;
			return true;
		}
		return false;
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
			_Animator.renderer.material.shader	= shader;
	}

	public IEnumerator OnPlayAnimation( )
	{
		yield return new WaitForEndOfFrame();

		if( _CurAnimation.wrapMode != WrapMode.Once )
			yield break;

		if(_CurAnimation.length == 0.0f )
		{
			_isPlaying		= false;

			if ( null != _onComplete)
				_onComplete( _animationName );

			yield break;
		}

		Singleton<GameManagerInterface>.Instance.StartCoroutine( OnAnimationComplete(  _CurAnimation.length  ) );


		yield break;
	}

	private IEnumerator OnAnimationComplete( float duration )
	{
		yield return new WaitForSeconds( duration);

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

	public	override void Pause()
	{
		Stop();
	}

	public	override void Resume()
	{
		_isPlaying		= true;
		_Animator.Play();
	}


	public	override bool IsPlaying()
	{
		return _isPlaying;
	}

	public	override float GetDuration( string animationName )
	{
		var clip = _Animator.GetClip( animationName );
		if( null == clip )
			return 0.0f;
		return clip.length;
	}
}
