/*
 * Spawns an HP bar widget for the unit, keeps it following the model, and shows it for a set time
 * after each damage or heal. LoadHpBar chooses the prefab by unit type, places it at the model's
 * top bone with offsets, and starts the visibility countdown. UpdateEx hides the bar once the
 * countdown drops below zero. Damage and heal updates are ignored while the unit's player is not
 * visible.
 */
using UnityEngine;
using ExcelData;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;


namespace InGame
{
	/// <summary>
	/// HP Bar 관리 컨트롤러
	/// </summary>
	public class HpBarController : AUnitBattleController
	{
		/// <summary> HP바 오브젝트 </summary>
		private UI.UIWidget_HpBar _HpBar;
		/// <summary> HP바 보이는 시간 </summary>
		private float _VisibleTime;
		/// <summary>
		/// Remaining visible time; a negative value means the countdown has ended and UpdateEx does
		/// nothing until SetVisible restarts it.
		/// </summary>
		private float _CurrentVisibleTime;

		public HpBarController( AUnitBattle unit ) : base( unit ) {}

		protected override void OnInitializeController()
		{
			Enabled = true;

			if ( null == _HpBar )
			{
				LoadHpBar();
			}
		}


		public void LoadHpBar()
		{
			if ( null == Unit.ModelObject )
				return;

			if ( null != _HpBar )
				return;

			string assetName = string.Empty;
			if ( Unit.UnitType == AUnit.Type.Hero )
			{
				assetName = Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Res_HpBar_Hero;
			}
			else if ( Unit.UnitType == AUnit.Type.Monster )
			{
				// Monster data is cast to Data_UnitMonster to tell bosses, which get their own
				// prefab, from regular monsters.
				Data_UnitMonster monData = (Unit.Data.UnitData as Data_UnitMonster);
				if ( monData.MonsterType == MonsterType.Boss )
				{
					assetName = Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Res_HpBar_Monster_Boss;
				}
				else
				{
					assetName = Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Res_HpBar_Monster;
				}
			}
			else
			{
				// Any other unit type uses the regular monster bar.
				assetName = Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Res_HpBar_Monster;
			}

			GameObject loadObject = Resources.Load( assetName ) as GameObject;
			if ( null == loadObject )
			{
				Unit.Error ( string.Format("Load HpBar error {0}", assetName) );
				return;
			}

			GameObject instance = Entity.Spawn( loadObject.transform ).gameObject;
			FollowTarget followTarget = instance.GetComponent<FollowTarget>();
			if ( null == followTarget )
			{
				followTarget = instance.AddComponent<FollowTarget>();
			}
			// The offset starts at the model's "Top" bone, is raised by the unit's HpbarOffset,
			// and shifted by -10 per DistID on z; DistID 3 subtracts 30.
			Vector3 offset = Unit.GetBonePos( "Top" );
			offset.y += Unit.Data.UnitData.HpbarOffset;
			offset.z -= Unit.Data.DistID * 10;
			followTarget.Init( Unit.GameObject.transform, offset, true);

			_HpBar = instance.GetComponent<UI.UIWidget_HpBar>();
			// The scale is reset to one after reparenting under the unit's player transform.
			_HpBar.transform.parent = Unit.RpgPlayer.transform;
			_HpBar.transform.localScale = Vector3.one;

			// The bar starts filled to the unit's current HP rate.
			_HpBar.Initialize( Unit.HPRate );

			_VisibleTime = Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Time_HpBarVisibleTime;
			_CurrentVisibleTime = 0.0f;

			SetVisible();
		}

		public override void Pause() 
		{ 
			Enabled = false; 
		}

		public override void Resume() 
		{ 
			Enabled = true; 
		}

		public override void Destroy()
		{
			if ( null == _HpBar )
				return;

			// The bar is despawned through Entity, matching Entity.Spawn in LoadHpBar. The field
			// is cleared so the next initialization loads a new bar.
			if ( null != _HpBar.gameObject )
			{
				Entity.Despawn( _HpBar.transform );
				_HpBar = null;
			}
		}

		/// <summary>
		/// The visibility countdown runs down to below zero and then stops, hiding the bar when it
		/// runs out.
		/// </summary>
		public override void UpdateEx( float timeDelta )
		{
			if ( _CurrentVisibleTime < 0 )
				return;

			if ( null == _HpBar )
				return;

			_CurrentVisibleTime -= timeDelta;
			if ( _CurrentVisibleTime < 0 )
				_HpBar.gameObject.SetActive( false );
		}

		private void SetVisible()
		{
			if ( null != _HpBar )
			{
				_HpBar.gameObject.SetActive( true );
			}

			// Each damage or heal restarts the full countdown, so the bar stays up while hits keep
			// coming.
			_CurrentVisibleTime = _VisibleTime;
		}

		public void OnDamaged()
		{
			if ( false == Unit.RpgPlayer.IsVisible )
				return;

			SetVisible();

			if ( null != _HpBar )
				_HpBar.OnDamaged( Unit.HPRate );
		}

		public void OnHeal()
		{
			if ( false == Unit.RpgPlayer.IsVisible )
				return;

			SetVisible();

			if ( null != _HpBar )
				_HpBar.OnHeal( Unit.HPRate );
		}
	}
}
