/*
 * Shows the clear screen for a deck's instance dungeon. InitDeckInfo stores the deck, and UpdateUI
 * puts the dungeon name into the title. For normal dungeons it also schedules a delayed help
 * sequence, which raises a help event, replays the help tweens and plays the damaged animation on
 * surviving left-team units. The two buttons hand the same deck either to the camp event or to the
 * world-map popup.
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
	[UIDialogPath( DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_IndunClear" )]
	public class UIDialog_InGame_IndunClear : UIDialogBase
	{
		[SerializeField]
		private UILabel _Label_TitleMessage;
		
		[SerializeField]
		private UIButton _Button_Camp;

		[SerializeField]
		private UIButton _Button_WorldMap;

		[SerializeField]
		private float _Delay_Help;
		
		[SerializeField]
		private GameObject _Group_Help;
		
		NetCommon.DeckInfo _DeckInfo;

		// 덱 정보 초기화.
		public void InitDeckInfo( NetCommon.DeckInfo info )
		{
			_DeckInfo = info;
			UpdateUI();
		}

		public override void UpdateUI() 
		{
			if ( _DeckInfo == null ) {
				return;
			}

			Data_StageInstanceDungeon data_indun = DataManager.Data_StageInstanceDungeon.Find( _DeckInfo.IndunID );
			
			PlayHelp();
			
			string strName = DataManager.GetString(data_indun.Name);
			
			NetCommon.IndunInfo indun_info = NetDataContainer.GetIndunInfo(_DeckInfo.IndunID);

			string first_message = DataManager.GetString( "IDS_RESULT_title_15" );
			string second_message = DataManager.GetString( "IDS_RESULT_title_16" );
			string arcade_message = DataManager.GetString( "IDS_RESULT_title_22" );

			_Label_TitleMessage.text = String.Format( first_message, strName );
		}
		
		// 도움말 재생
		void PlayHelp()
		{
			// Hidden first so that it only appears when the delayed call fires.
			_Group_Help.SetActive( false );
			Data_StageInstanceDungeon data_indun = DataManager.Data_StageInstanceDungeon.Find( _DeckInfo.IndunID );
			if( data_indun.DungeonType == DungeonType.Normal )
			{
				// Invoke finds the method by its name string, so renaming DelayPlayHelp silently
				// stops the help from playing.
				Invoke("DelayPlayHelp", _Delay_Help);
			}
		}
		
		void DelayPlayHelp()
		{
			UIEventCallback.EventCall( UIEvent.IndunClearHelp, _DeckInfo );
			
			_Group_Help.SetActive( true );
			
			UITweener[] tweens = _Group_Help.GetComponentsInChildren<UITweener>();
			for( int i=0 ; i<tweens.Length ; ++i )
			{
				// Rewinding before playing lets the tweens run from the start each time the help
				// appears.
				tweens[i].ResetToBeginning();
				tweens[i].PlayForward();
			}
			
			PlayUnitAnimation();
		}
		
		void PlayUnitAnimation()
		{
			RPG_Player player = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID( _DeckInfo.ID );
			
			// Only living units on the left team react.
			System.Collections.Generic.List<AUnitBattle> members = player.UnitManager.GetAliveList( TeamType.Left );
			
			for( int i = 0; i < members.Count; i++ )
			{
				members[i].Animation.Play( AnimationType.Damaged );
			}
		}

		// 야영지 이동 버튼.
		public void OnButton_Camp()
		{
			UIEventCallback.EventCall( UIEvent.DeckGoCamp, _DeckInfo );
		}

		public void OnButton_WorldMap()
		{
			// The lambda passes this deck to the popup's Init.
			UI.UIScreen_Popup.Show<UIPopupDialog_WorldMap>("UIPopupDialog_WorldMap", false, ( dlg ) => {
				dlg.Init( _DeckInfo );
			});
		}
	}

}
