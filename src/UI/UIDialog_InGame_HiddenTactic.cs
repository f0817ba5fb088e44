/*
 * Drives a hidden-tactic gauge for one deck: hero level-ups on that deck add points, and once
 * enough build up the gauge appears and drains over time in Update. When the points reach the cap,
 * it offers a randomly chosen tactic to use. SetDeckInfo must run first, because Update does
 * nothing until a deck is assigned. _State and _Point are shared by the level-up handler, Update
 * and the use button, and SetState is the only place that shows or hides the widgets. With the
 * default values, a second level-up (5, then 10 ≥ 6) starts charging, and the waiting state drains
 * from 30 to empty in 5 seconds.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using InGame;
using NetCommon;
using UnityEngine;
using Utility;

namespace UI
{
	// 히든 전술 다이얼로그.
	[UIDialogPath( DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_HiddenTactic" )]
	public class UIDialog_InGame_HiddenTactic : UIDialogBase
	{
		/// <summary>
		/// Hidden shows nothing, Charge shows only the gauge, and Wait adds the tactic icon, active
		/// mark and use button.
		/// </summary>
		enum State
		{
			Hidden,
			Charge,
			Wait,
		}

		[SerializeField]
		private GameObject _Pivot;

		[SerializeField]
		private UISprite _Sprite_TacticIcon;

		[SerializeField]
		private UISprite _Sprite_ActiveMark;

		[SerializeField]
		private UISprite _Sprite_Gauge;

		[SerializeField]
		private UIButton _Button_Use;


		State _State;
		NetCommon.DeckInfo _DeckInfo;
		RPG_Player _RPGPlayer;
		private int _SelectedTacticID = 0;
		private float _Point = 0f;

		[SerializeField]
		private float _Gauge_Min = 0f;
		/// <summary>
		/// Set at awake from the gauge sprite's laid-out width, so a full gauge returns to that
		/// width.
		/// </summary>
		private float _Gauge_Max = 0f;

		[SerializeField]
		private int _Point_Max = 30;

		[SerializeField]
		private int _Point_Show = 6;

		[SerializeField]
		private int _Point_Add = 5;
		
		[SerializeField]
		private float _Charge_PointSpeed = -1;
		
		[SerializeField]
		private float _Wait_PointSpeed = -6;

		// 초기화
		protected override void OnAwakeUI() 
		{
			// Read here, before any UpdateGauge call has resized the sprite.
			_Gauge_Max = _Sprite_Gauge.width;
		}
		public void SetDeckInfo( NetCommon.DeckInfo deckInfo )
		{
			int summonerLv = DataManager.GetSummonerLv( NetDataContainer.UserInfo.Exp );
			int unlockLevel = int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_HiddenTactic ).Value );
			// Players below the configured summoner level are hidden before a deck is assigned, so
			// Update stays idle for them.
			if( summonerLv < unlockLevel )
			{
				Hide();
				return;
			}

			_DeckInfo = deckInfo;
			_RPGPlayer = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID( deckInfo.ID );

			// Resets progress so that a new deck starts from an empty, hidden gauge.
			_SelectedTacticID = 0;
			_Point = 0f;

			UpdateUI();

			SetState( State.Hidden );
		}
		
		
		private void SetState( State state )
		{
			_State = state;
			if( _State == State.Hidden )
			{
				_Pivot.SetActive( false );
				_Button_Use.gameObject.SetActive( false );
			}
			else if( _State == State.Charge )
			{
				_Pivot.SetActive( true );

				_Sprite_TacticIcon.gameObject.SetActive( false );
				_Sprite_ActiveMark.gameObject.SetActive( false );
				_Sprite_Gauge.gameObject.SetActive( true );
				
				_Button_Use.gameObject.SetActive( false );
			}
			else if( _State == State.Wait )
			{
				_Pivot.SetActive( true );
				
				_Sprite_TacticIcon.gameObject.SetActive( true );
				// A new tactic is drawn each time the gauge enters Wait, and the icon's sprite
				// name is that tactic ID as text.
				_SelectedTacticID = GetRandomTacticID();
				_Sprite_TacticIcon.spriteName = _SelectedTacticID.ToString();
				_Sprite_TacticIcon.SetDirty();
				_Sprite_ActiveMark.gameObject.SetActive( true );
				_Sprite_Gauge.gameObject.SetActive( true );
				
				_Button_Use.gameObject.SetActive( true );
			}
		}

		private void UpdateGauge()
		{
			// _Point is a float, so this is float division; for example, 15 of 30 points with a
			// minimum of 0 and a 200-pixel full width gives 100.
			float scale = _Point / _Point_Max;
			
			float width = _Gauge_Max - _Gauge_Min;
			
			float gaugeWidth = _Gauge_Min + width * scale;
			
			_Sprite_Gauge.width = (int)gaugeWidth;
		}
		
		private int GetRandomTacticID()
		{
			string seed = DataManager.Data_Config_GameSetting.Find( GameSetting.HiddenTactic_List ).Value;
			string[] ids = seed.Split(new char[]{','});
			// Random.Range with ints excludes the upper bound, so every index is valid; an entry
			// that isn't an integer makes int.Parse throw.
			int randomIndex = UnityEngine.Random.Range( 0, ids.Length );
			return int.Parse( ids[ randomIndex ] );
		}

		public override void UpdateUI() 
		{
			if( _DeckInfo == null )
				return;
		}

		public void Update()
		{
			if( _DeckInfo == null )
				return;

			if( _State == State.Charge )
			{
				_Point += _Charge_PointSpeed * Time.deltaTime;
				// Dropping below the show threshold hides the gauge but keeps the remaining
				// points, so the next level-up can bring it back.
				if( _Point < _Point_Show )
				{
					SetState( State.Hidden );
				}
				UpdateGauge();
			}
			else if( _State == State.Wait )
			{
				_Point += _Wait_PointSpeed * Time.deltaTime;
				// Clamped to zero so that the next charge starts from empty.
				if( _Point <= 0.0f )
				{
					_Point = 0f;
					SetState( State.Hidden );
				}
				UpdateGauge();
			}
		}

		public void OnButton_PressUse()
		{
			// Points reset after use, so the gauge needs fresh level-ups to appear again.
			UnitManager.LeftUser.Skill.UseSkill( _SelectedTacticID, 1, 0.0f, false );
			_Point = 0f;
			SetState( State.Hidden );
		}
		
		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add( Contents_Hero.Event.Hero_LvUp, gameObject, OnEvent_Hero_LvUp );
		}
		
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove( gameObject );
		}

		private void OnEvent_Hero_LvUp( params object[] args )
		{
			// 영웅 갱신.
			HeroInfo info = ( args[ 0 ] as HeroInfo );
			DeckInfo deckInfo = NetDataContainer.GetDeckInfoByHeroID( info.ID );
			if( deckInfo == null )
				return;

			RPG_Player player = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID( deckInfo.ID );
			// Decks in camp mode earn no points.
			if( player.BattleInfo.createInfo.isCampMode )
				return;

			if( _DeckInfo.ID == deckInfo.ID )
			{
				// Points are frozen while waiting, so level-ups don't offset the drain.
				if( _State != State.Wait )
				{
					_Point += _Point_Add;
				}
				
				// Because of the else-if, a Hidden gauge only moves to Charge on this event even
				// at the cap; Wait follows on a later level-up while charging.
				if( _Point >= _Point_Show && _State == State.Hidden )
				{
					SetState( State.Charge );
				}
				else if( _Point >= _Point_Max )
				{
					_Point = _Point_Max;
					SetState( State.Wait );
				}
			}
		}
	}
}
