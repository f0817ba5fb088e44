/*
 * Drives a SmoothMoves BoneAnimation. OnInitialized maps clips by name, sends each user trigger
 * tag to the event callback and records the original material. Play starts a clip, and for a
 * WrapMode.Once clip it starts a coroutine on _Mono that waits the clip length and then calls
 * onComplete. Stop, Release and the next Play stop that coroutine through EnumAnimationComplete.
 * ChangeShader copies the skin or original material once per name and shader into a static cache,
 * then swaps it in for the original.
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

public class EntityAnimator_SmoothMove : EntityAnimator 
{
	private BoneAnimation	_BoneAnimation	= null;
	/// <summary>
	/// Filled with Add, so two clips with the same animationName make OnInitialized throw.
	/// </summary>
	private Dictionary<string, AnimationClipSM_Lite>	_AnimClipList = new Dictionary<string, AnimationClipSM_Lite>();
	private string							_playAnimationName = string.Empty;
	/// <summary>
	/// Holds the running completion coroutine so it can be stopped. The coroutine sets it back to
	/// null when it finishes.
	/// </summary>
	private	IEnumerator 					EnumAnimationComplete;
	private	Material		_OriginalMaterial;
	private	Material		_SkinMaterial;

	/// <summary>
	/// Static, so all instances share it. It is keyed by BoneAnimation name plus shader name, so
	/// objects with the same name reuse one material.
	/// </summary>
	public	static	Dictionary<string, Material>	shaders	=	new Dictionary<string, Material>();


	/// <summary>
	/// Only affects materials that ChangeShader creates later, because ids already cached keep
	/// their earlier copy.
	/// </summary>
	public void	ChangeSkinMaterial	( Material mat )
	{
		_SkinMaterial	=	mat;
	}

	// ===========================================================
	// Method(s)
	// ===========================================================
	protected override void OnInitialized()
	{
		_BoneAnimation = Object.GetComponent<BoneAnimation>();
		if (null == _BoneAnimation)
			throw new System.NullReferenceException();

		_AnimClipList.Clear();
		foreach ( var animClip in _BoneAnimation.mAnimationClips )
			_AnimClipList.Add( animClip.animationName, animClip );

		// Runs before sharedMaterial is read below, so _OriginalMaterial is taken after the
		// restore.
		_BoneAnimation.RestoreOriginalMaterials();

		_BoneAnimation.RegisterUserTriggerDelegate( UserTriggerDelegate );

		_OriginalMaterial	=	_BoneAnimation.renderer.sharedMaterial;
	}

	private	void			UserTriggerDelegate(UserTriggerEvent triggerEvent)
	{
		CallAnimationEventCallback( triggerEvent.tag );
	}

	protected override void OnRelease()
	{
		_onComplete				= null;
		_playAnimationName		= string.Empty;
		// _Mono is checked because Release may run on an animator that was never initialized.
		if ( null != _Mono && null != EnumAnimationComplete )
			_Mono.StopCoroutine( EnumAnimationComplete );
	}
	
	public override bool HaveAnimation( string animationName )
	{
		if( false == _AnimClipList.ContainsKey( animationName ) )
			return false;

		return true;
	}

	public override bool Play(string animationName, System.Action<string> onComplete)
	{
		if (null == _BoneAnimation)
			return false;

		if (null == _BoneAnimation[animationName])
		{
			Debug.LogError( string.Format("{0}={1} Play fail!", _BoneAnimation.gameObject.name, animationName));
			return false;
		}

		// The last play-once timer is stopped, so it cannot finish the new animation early.
		if ( null != EnumAnimationComplete )
			_Mono.StopCoroutine( EnumAnimationComplete );

		_onComplete				= onComplete;
		_playAnimationName		= animationName;

		if(false == _AnimClipList.ContainsKey( animationName ) )
		{
			Debug.LogError( string.Format("[EntityAnimator_SmoothMoves] Play {0} Failed - animationClipList", animationName )  );
			return false;
		}

		// When animation is disabled the clip is not started, but the timer below still runs, so
		// onComplete still fires after the clip length.
		if ( true == _EnableAnimation )
		{
			if ( false == _BoneAnimation.Play( animationName ) )
			{
				Debug.LogError( string.Format("[EntityAnimator_SmoothMoves] Play {0} Failed", animationName )  );
				return false;
			}
		}

		float duration = GetDuration( animationName );
		// Only Once clips arm the timer. For a 1.5 second clip, onComplete runs about 1.5 seconds
		// later, and looping clips never call it.
		if ( _BoneAnimation[ animationName ].clip.wrapMode == WrapMode.Once )
		{
			EnumAnimationComplete = OnAnimationComplete( duration  );
			_Mono.StartCoroutine(	EnumAnimationComplete );
		}

		return true;
	}

	public	override Vector3 GetBonePos( string boneName )
	{
		if (null == _BoneAnimation)
			return Vector3.zero;

		Transform trans = _BoneAnimation.GetBoneTransform( boneName );
		if ( null != trans )
			return _BoneAnimation.transform.InverseTransformPoint( trans.position );

		return Vector3.zero;
	}

	public	override Transform GetBoneTransform( string boneName )
	{
		if (null == _BoneAnimation)
			return null;

		return _BoneAnimation.GetBoneTransform( boneName );
	}

	public override void ChangeShader( Shader shader )
	{
		Material	mat	=	null;

		// For example, an object named "Hero" with shader "Unlit" gives the id "HeroUnlit".
		string		id	=	_BoneAnimation.name + shader.name;
		if( true == shaders.ContainsKey( id ) )
		{
			mat	=	shaders[ id ];
		}
		else
		{
			if( null != _SkinMaterial )
				mat	=	new Material( _SkinMaterial );
			else
				mat	=	new Material( _OriginalMaterial );
			
			// The material is cached before its shader is set, and the cached object is reused, so
			// each call sets the shader on that same material again.
			shaders[ id ]	=	mat;
		}

		mat.shader		=	shader;
		_BoneAnimation.SwapMaterial( _OriginalMaterial, mat );
	}

	public	override void Stop()
	{
		if ( null != _Mono && null != EnumAnimationComplete )
			_Mono.StopCoroutine( EnumAnimationComplete );

		if (null == _BoneAnimation)
			return;

		if (_BoneAnimation.isPlaying)
			_BoneAnimation.Stop();
	}

	public	override void Pause()
	{
		if( null == _BoneAnimation )
			return;

		// Only the underlying Animation component is disabled. The completion coroutine keeps
		// counting, so onComplete can fire while paused.
		_BoneAnimation.mAnimation.enabled	= false;
	}

	public	override void Resume()
	{
		if( null == _BoneAnimation )
			return;

		_BoneAnimation.mAnimation.enabled	= true;
	}


	public	override bool IsPlaying()
	{
		if (null == _BoneAnimation)
			return false;

		return _BoneAnimation.isPlaying;
	}

	public	override float GetDuration( string animationName )
	{
		if (null == _BoneAnimation)
			return 0.0f;

		// An unknown clip gives 0.
		if (null == _BoneAnimation[animationName])
			return 0.0f;

		return _BoneAnimation[animationName].length;
	}


	private IEnumerator OnAnimationComplete( float duration )
	{
		// Reads _onComplete and _playAnimationName when the wait ends, so it reports whatever Play
		// stored last.
		yield return new WaitForSeconds( duration);

		if ( null != _onComplete)
			_onComplete( _playAnimationName );

		EnumAnimationComplete = null;
	}
}
