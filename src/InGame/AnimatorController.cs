/*
 * Drives a unit's model animations through an EntityAnimator fetched from the unit once a model
 * object exists, and reports animation starts and finishes to the unit as state events. Play
 * records the requested type and name. When a different type interrupts the playing clip, Play
 * reports that clip as finished, then stops the animator and starts the new clip with
 * OnAnimationComplete as its completion callback. That callback and Stop reset the recorded type
 * to None, so Replay repeats only what is still recorded. Pause, Resume, Play and the other
 * animator calls do nothing while no animator has been fetched.
 */
using UnityEngine;
using System;
using SmoothMoves;

namespace InGame
{
	/// <summary>
	/// Animation 담당 Controller
	/// </summary>
	public class AnimatorController : AUnitBattleController
	{
		protected AnimationType _animationType;
		protected EntityAnimator _animator;
		protected string _animationName = string.Empty;

		public AnimatorController( AUnitBattle unit )
			: base( unit )
		{
		}

		public AnimationType AniamationType{ get{ return _animationType; } }
		public string AniamationName{ get{ return _animationName; } }
		public GameObject AnimationObject { get { return Unit.ModelObject; } }

		protected override void OnInitializeController()
		{
			_animationType = AnimationType.None;

			if (null != Unit.ModelObject)
			{
				// The animator is fetched only when a model object exists; otherwise the null
				// checks in the other methods skip every animator call.
				_animator = Unit.GetEntityAnimator();
				_animator.Initialize( Unit.ModelObject, Utility.Singleton<GameManagerInterface>.Instance );
				_animator.SetAnimationEventCallback(OnAnimationEventCallback);
				// Playback starts enabled only if the unit's player is currently visible.
				_animator.SetEnableAnimation( Unit.RpgPlayer.IsVisible );
			}

			Enabled = true;
		}

		public void OnAnimationEventCallback ( string animName, string eventMsg )
		{
		}

		public void ChangeShader ( string name )
		{
			Shader shader = Shader.Find(name);
			if (null == shader)
			{
				Unit.Error ( string.Format("Change Shader Cant Find {0}", name) );
				return;
			}

			if ( null != _animator ) 
			{
				_animator.ChangeShader ( shader );
			}
		}

		public override void Pause() 
		{
			if ( null != _animator )
			{
				_animator.Pause();
			}
		}
		
		public override void Resume() 
		{
			if ( null != _animator )
			{
				_animator.Resume(); 
			}
		}

		public void Replay()
		{
			Play ( _animationType, _animationName ); 
		}

		public override void Destroy()
		{
			_animator = null;
			_animationName = string.Empty;
			_animationType = AnimationType.None;
		}

		public override void UpdateEx( float timeDelta ) {}

		public void SetEnableAnimation( bool enable )
		{
			if( null != _animator )
			{
				_animator.SetEnableAnimation( enable );
				// Re-enabling a living unit restarts its base loop: Idle when its movement is
				// stopped, Walk in any other move state.
				if( enable && Unit.IsAlive )
				{
					if ( Unit.Move.MoveState == MoveState.Stop )
					{
						Play( AnimationType.Idle );
					}
					else
					{
						Play( AnimationType.Walk );
					}
				}
			}
		}

		public void Play ( AnimationType animType ) 
		{ 
			// Skill clip names cannot be derived from the type. Every other type plays the clip
			// named after the enum value, so AnimationType.Walk plays "Walk".
			if ( animType == AnimationType.Skill )
			{
				Unit.Error ( "Animation Type Skill must call Play( AnimationType animType, string animationName )" );
				return;
			}
			Play ( animType, animType.ToString() ); 
		}
        
		public void Play ( AnimationType animType, string animationName ) 
		{
			if( string.IsNullOrEmpty( animationName ) )
			{
				return;
			}

			if ( null == _animator ) 
			{
				return;
			}

			// A still-playing clip of a different type counts as finished, so listeners get
			// Event_Animation_Finished for the old type before the new start event. Replaying the
			// same type sends nothing here.
			if ( _animator.IsPlaying() && !string.IsNullOrEmpty(_animationName) && _animationType != animType )
			{
				Unit.SendStateEvent( CharacterEventType.Event_Animation_Finished, _animationType );
			}

			if ( Unit.EnableLog )
			{
				Unit.Log ( string.Format ( "[Animation] Play {0}", animType ) );
			}
			// Type and name are recorded before the clip lookup, so a missing clip still becomes
			// what Replay tries again after a model change.
			_animationType = animType;

			_animationName = animationName;

			if ( false == _animator.HaveAnimation(animationName) )
			{
				Unit.Error ( string.Format("Animation Cant Find : {0}", animationName) );
				return;
			}


			_animator.Stop (); 
			_animator.Play ( animationName, OnAnimationComplete );
			Unit.SendStateEvent( CharacterEventType.Event_Animation_Started, animationName );
		}

		public bool HaveAnimation( AnimationType anim )
		{
			if( null == _animator )
			{
				return false;
			}

			return _animator.HaveAnimation( anim.ToString() );
		}

		/// <summary>
		/// Completion clears the recorded name, so a later Replay passes an empty name and Play
		/// returns at once until a new Play call.
		/// </summary>
		void OnAnimationComplete( string animationID )
		{
			Unit.SendStateEvent( CharacterEventType.Event_Animation_Finished, _animationType );

			_animationType = AnimationType.None;
			_animationName = string.Empty;
		}

		public void Stop()
		{
			_animationType = AnimationType.None;
			_animationName = string.Empty;
			
			_animator.Stop();
		}
	}
}
