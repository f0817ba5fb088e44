/*
 * Tints a unit's model through a ColorChanger_SmoothMoves bound to the model's BoneAnimation and
 * animates that tint with HOTween. Only one tween is tracked in _currTweener. The death fade kills
 * any running tween, while the damage tint is skipped whenever a tween is tracked. Both completion
 * callbacks clear the field again. Shader switches go through the unit's animation controller's
 * ChangeShader.
 */
using UnityEngine;
using ExcelData;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

using SmoothMoves;

namespace InGame
{
	/// <summary>
	/// 컬러 담당 Controller
	/// </summary>
	public class ColorController : AUnitBattleController
	{
		private ColorChanger_SmoothMoves _colorChanger;
		protected ColorEffectUnit _colorEffectUnit;
		protected Tweener _currTweener;
        
		/// <summary>
		/// Color applied on initialization and after a damage tint ends; black unless
		/// ChangeDefaultColor sets another.
		/// </summary>
		Color _Color_Default = Color.black;


		public ColorController( AUnitBattle unit ) : base( unit ) {}

		public override void Pause() { Enabled = false; }
		public override void Resume()
		{
			Enabled = true;
			// Resume applies black, not _Color_Default, so a changed default comes back only
			// through SetDefaultColor.
			SetResumeColor();
		}

		public override void Destroy()
		{
			if ( null != _currTweener )
			{
				_currTweener.Kill();
			}
			_currTweener = null;
		}

		protected override void OnInitializeController()
		{
			Enabled = true;
			
			if ( null == Unit.ModelObject )
				return;

			// The changer is created once and rebound to the current model's BoneAnimation on
			// every initialization, such as after a model change.
			if ( null == _colorChanger )
			{
				_colorChanger = new ColorChanger_SmoothMoves();
			}

			_colorChanger.SetBoneAnimation( Unit.ModelObject.GetComponent<SmoothMoves.BoneAnimation>() );

			Change_DefaultShader();
			SetDefaultColor();
		}

		public override void UpdateEx( float timeDelta ) {}


		public void ChangeDefaultColor( Color cr )
		{
			_Color_Default = cr;
		}

		public void SetDefaultColor()
		{
			SetColor( _Color_Default );
		}

		public void SetResumeColor()
		{
			SetColor ( Color.black );
		}

		public void Change_TintShader()
		{
			if ( Unit.ModelObject == null )
				return;

			Unit.Animation.ChangeShader(ShaderManager.TintVertexColor);
		}

		public void Change_GrayShader()
		{
			if ( Unit.ModelObject == null )
				return;

			Unit.Animation.ChangeShader(ShaderManager.GaryScaleColor);
		}

		public void Change_DefaultShader()
		{
			if ( Unit.ModelObject == null )
				return;

			Unit.Animation.ChangeShader(ShaderManager.TintVertexColor);
		}

		public void PlayDeathFadeOut( TweenDelegate.TweenCallback onCompleteColor )
		{
			if ( null != _currTweener )
			{
				_currTweener.Kill();
				_currTweener = null;
			}

			ColorEffectUnit effectUnit = Utility.Singleton<GameConstData>.Instance.ColorEffect_Death;
			// The wrapper clears _currTweener before the caller's callback, so a damage tint can
			// start again afterwards.
			Play( effectUnit, () => { _currTweener = null; onCompleteColor(); } );
		}

		public void PlayDamageTint()
		{
			// A running tween, such as the death fade, takes precedence: a hit during it does not
			// start a tint.
			if ( null != _currTweener )
				return;

			ColorEffectUnit effectUnit = Utility.Singleton<GameConstData>.Instance.ColorEffect_Damaged;
			Play( effectUnit, () => { _currTweener = null; SetDefaultColor(); } );
		}

		public void Play( ColorEffectUnit unit, TweenDelegate.TweenCallback onCompleteColor )
		{
			_colorEffectUnit = unit;

			if ( null == this )
				return;

			if ( null != _currTweener ) _currTweener.Kill();
			// Tweens the changer's "Color" property to ColorTo as an absolute value (the false
			// argument), using the effect's duration, ease, loop count and type, and delay.
			_currTweener = HOTween.To( _colorChanger, _colorEffectUnit.Duration,
			                     new TweenParms()
			                     .Prop( "Color", _colorEffectUnit.ColorTo, false )
			                     .Ease( _colorEffectUnit.EaseType )
			                     .Loops( _colorEffectUnit.LoopCount, _colorEffectUnit.LoopType )
			                     .Delay( _colorEffectUnit.Delay )
			                     .OnComplete( onCompleteColor ) );
		}

		public void Stop()
		{
			if ( null != _currTweener ) _currTweener.Kill();
			// Stop restores the changer's own DefaultColor rather than _Color_Default.
			_colorChanger.SetColor ( _colorChanger.DefaultColor );
		}

		public void SetColor( Color32 cr )
		{
			if ( null != _colorChanger )
				_colorChanger.SetColor( cr );
		}

		void ExecuteColorEffect() 
		{
		}
	}
}
