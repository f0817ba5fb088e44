/*
 * Switches the unit's model prefab and tracks, through _IsModelLoadComplete, whether the load
 * reported by the SetModel callback has finished. When the new model arrives, ChangeModel
 * reinitializes the animation and color controllers, refreshes facing and replays the recorded
 * animation. The prefab overload of SetDefaultModel deletes the old model first and runs only the
 * caller's callback.
 */
using System;
using UnityEngine;
using ExcelData;

namespace InGame
{
	/// <summary>
	/// 모델에 관한 컨트롤 ( 장착인경우 모델 변경 다음 스킬쓸때 다시 돌아오기 )
	/// </summary>
	public class ModelController : AUnitBattleController
	{
		/// <summary>
		/// Last prefab set through SetDefaultModel with a prefab argument; ChangeModel does not
		/// update it.
		/// </summary>
		private string _modelPath;
		private bool _IsModelLoadComplete = false;

		public ModelController( AUnitBattle unit ) : base( unit ) {}

		public string ModelPath { get { return _modelPath; } }

		protected override void OnInitializeController()
		{ 
			Enabled = true;
			_IsModelLoadComplete = false;
		}
		public override void UpdateEx( float timeDelta ) {}
        public override void Pause() { Enabled = false; }
        public override void Resume() { Enabled = true; }
		public override void Destroy() {}

		public void SetDefaultModel()
		{
			// Nothing happens when the unit already shows its data prefab.
			if ( Unit.ModelPath != Unit.Data.UnitData.PrefabPath )
			{
				ChangeModel( Unit.Data.UnitData.PrefabPath, null );
			}
		}

		public void SetDefaultModel( string prefab, Action onComplete )
		{
			if ( string.IsNullOrEmpty( prefab ) )
				return;

			_modelPath = prefab;

			Unit.DeleteModel();

			_IsModelLoadComplete = false;
			Unit.SetModel( prefab, () => 
			{
				_IsModelLoadComplete = true;
				if ( null != onComplete )
				{
					onComplete();
				}
			} );
		}

		public bool IsModelLoadComplete() { return _IsModelLoadComplete; }

		public void ChangeModel( string assetPath, Action onComplete )
		{
			if ( string.IsNullOrEmpty ( assetPath ) )
				return;

			_IsModelLoadComplete = false;

			Unit.SetModel( assetPath, () =>
			{
				_IsModelLoadComplete = true;
				// The animation controller must be initialized first: it fetches the new animator,
				// the color controller's shader change goes through it, and Replay needs it to
				// play the recorded clip on the new model.
				Unit.Animation.InitializeController();
				Unit.Color.InitializeController();
				Unit.Direction.UpdateScale();
				Unit.Animation.Replay();

				if ( null != onComplete )
				{
					onComplete();
				}
			} );
		}
	}
}
