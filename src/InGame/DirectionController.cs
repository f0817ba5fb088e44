/*
 * Faces a unit left or right by mirroring the x scale of its GameObject's transform, with the base
 * size taken from the unit data's Scale. UpdateScale faces by team and reverses the facing under
 * Confuse. The other two update methods face by movement direction or toward a target. Each
 * rebuilds the scale from _initScale, so repeated flips do not compound.
 */
using UnityEngine;
using ExcelData;

namespace InGame
{
	/// <summary>
	/// Direction 담당 컨트롤러
	/// </summary>
	public class DirectionController : AUnitBattleController
	{
		private Transform _trans;
		private Vector3 _scale = new Vector3();
		private Vector3 _initScale;

		public DirectionController( AUnitBattle unit ) : base( unit ) {}

		public DirectionType DirectionType
		{
			// Reads the last scale written here, not the transform; before any update _scale is
			// zero and this reports Left.
			get { return _scale.x > 0  ? DirectionType.Right : DirectionType.Left; }
		}

		public override void Pause() { Enabled = false; }
		public override void Resume() { Enabled = true; }

		public override void Destroy() {}

		protected override void OnInitializeController() 
		{
			Enabled = true;

			_trans = Unit.GameObject.transform;

			_initScale.y = _initScale.z = _initScale.x = Unit.Data.Scale;
		}

		public override void UpdateEx( float timeDelta ) {}

		public void SetDefaultScale()
		{
			_initScale.y = _initScale.z = _initScale.x = Unit.Data.Scale;
			UpdateScale();
		}

		public void SetScale( float scale )
		{
			// Example: data Scale 1.5 and scale 2 give 3 on all three axes before the facing sign
			// is applied.
			_initScale.y = _initScale.z = _initScale.x = Unit.Data.Scale * scale;
			UpdateScale();
		}

		public void UpdateScale()
		{
			if ( null == Unit.GameObject )
				return;

			_trans = Unit.GameObject.transform;

			bool isConfuse = Unit.Buff.IsBuffState( BuffStateType.Confuse );

			_scale = _initScale;
			if ( false == isConfuse ) // Confuse는 반대 방향을 바라본다.
			{
				// Right-team units get negative x and Left-team units positive x; any other team
				// type keeps the sign of _initScale.
				if ( Unit.Data.TeamType == TeamType.Right )
				{
					_scale.x = -Mathf.Abs(_scale.x);
				}
				else if ( Unit.Data.TeamType == TeamType.Left )
				{
					_scale.x = Mathf.Abs(_scale.x);
				}
			}
			else
			{
				if ( Unit.Data.TeamType == TeamType.Right )
				{
					_scale.x = Mathf.Abs(_scale.x);
				}
				else if ( Unit.Data.TeamType == TeamType.Left )
				{
					_scale.x = -Mathf.Abs(_scale.x);
				}
			}

			_trans.localScale = _scale;
		}

		public void UpdateScale_OnMoveDirection( float dir )
		{
			if ( dir == 0.0f )
				return;

			if ( null == _trans )
				return;

			_trans = Unit.GameObject.transform;
			
			_scale = _initScale;
			// Only negative movement flips to negative x; zero movement was rejected above, so the
			// current facing is kept.
			if ( dir < 0.0f )
			{
				_scale.x = -Mathf.Abs(_scale.x);
			}

			_trans.localScale = _scale;
		}

		public void UpdateScale_Target( AUnitBattle target )
		{
			if ( target == Unit )
				return;

			if ( null == _trans )
				return;

			_trans = Unit.GameObject.transform;
			
			_scale = _initScale;

			// Compares local x positions; a target at exactly the same x keeps the unflipped
			// scale.
			float dir = target.LocalPosX - Unit.LocalPosX;
			if ( dir < 0.0f )
			{
				_scale.x = -Mathf.Abs(_scale.x);
			}

			_trans.localScale = _scale;
		}
	}
}
