/*
 * Gives one set of play, stop, pause and query calls over three animation systems, with one
 * subclass per system. CreateAnimator picks the subclass from the first matching component on a
 * GameObject. The caller must then call Initialize, which stores the object and MonoBehaviour
 * before the subclass hook reads them. Release drops the event callback and then runs the subclass
 * cleanup. Subclasses pass animation events up through CallAnimationEventCallback.
 */
using UnityEngine;
using SmoothMoves;
using UnityEngine.Rendering;
using Utility;
using InGame;
using System;
using Vector3 = UnityEngine.Vector3;

[System.Serializable]
public abstract class EntityAnimator : IRelease
{
	public enum PlayType
	{
		Unity2D,
		SmoothMoves,
		Max
	}

	protected GameObject		_Object = null;
	protected MonoBehaviour		_Mono = null;
	/// <summary>
	/// Play sets this and subclass timers call it with the clip name when a play-once clip ends.
	/// </summary>
	protected System.Action<string>				_onComplete = null;
	private System.Action<string, string>		_AnimationEventCallback = null;

	/// <summary>
	/// Passed as the first argument of every animation event callback.
	/// </summary>
	protected string					_Name				= string.Empty;
	/// <summary>
	/// The SmoothMoves subclass reads this in Play to skip starting the clip while still arming its
	/// completion timer.
	/// </summary>
	protected bool						_EnableAnimation	= true;

	public 		string		Name						{ get {return _Name;} }
	public		GameObject	Object						{ get {return _Object;} }

	/// <summary>
	/// Must run before any other call, because each subclass's OnInitialized reads Object to find
	/// its component.
	/// </summary>
	public	void	Initialize	( GameObject obj, MonoBehaviour mono )
	{
		_Object = obj;
		_Mono	= mono;

		OnInitialized();
	}

	public	void Release()
	{
		RemoveAnimationEventCallback();

		OnRelease();
	}

	/// <summary>
	/// Besides the flag, this shows or hides the whole GameObject.
	/// </summary>
	public	void SetEnableAnimation ( bool enable )
	{
		_EnableAnimation			= enable;
		_Object.SetActive( enable );
	}

	public	void SetAnimationEventCallback( System.Action<string, string> callback )
	{
		_AnimationEventCallback = callback;
	}

	public	void RemoveAnimationEventCallback( )
	{
		_AnimationEventCallback =  null;
	}

	protected void CallAnimationEventCallback( string msg )
	{
		// With no callback set, events are dropped without error.
		if ( null != _AnimationEventCallback )
			_AnimationEventCallback( _Name, msg );
	}

	/// <summary>
	/// Checks run in this order, so an object with both a BoneAnimation and an Animator gets the
	/// SmoothMoves animator. With none of the three it returns null, and the result is not yet
	/// initialized.
	/// </summary>
	public	static EntityAnimator	CreateAnimator( GameObject obj )
	{
		if ( null != obj.GetComponent<BoneAnimation>() )
			return	new EntityAnimator_SmoothMove();
		else if ( null != obj.GetComponent<Animator>() )
			return	new EntityAnimator_Unity2D();
		else if ( null != obj.GetComponent<Animation>() )
			return	new EntityAnimator_Unity();

		return null;
	}

	protected abstract void OnInitialized();
	protected abstract void OnRelease();

	public abstract bool Play( string animationName, System.Action<string> onComplete );
	public abstract bool HaveAnimation( string animationName );

	public abstract void Stop();
	public abstract void Pause();
	public abstract void Resume();

	public abstract bool IsPlaying();
	public abstract float GetDuration( string animationName );
	public abstract Vector3 GetBonePos( string boneName );
	public abstract Transform GetBoneTransform(string boneName);

	public abstract void ChangeShader( Shader shader );
}
