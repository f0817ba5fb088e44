/*
 * Shows a world map of dungeon buttons found among the dialog's children, marks which dungeons
 * have decks placed in them, and sends a dungeon pick either to stage selection or straight back
 * through a UI event. Init stores the current deck and calls UpdateUI. UpdateUI initialises each
 * dungeon widget with that deck and with whether the widget's ID is in the static unlock set, then
 * empties the set and rebuilds the team markers. Markers are grouped per dungeon from the user's
 * deck list and spawned from one of two templates, chosen by whether the group's dungeon is the
 * current deck's. The dialog closes on a deck go-camp contents event.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using UnityEngine;
using Utility;
using InGame;
using Vector3 = UnityEngine.Vector3;


namespace UI
{

	/// <summary>
	/// 월드맵
	/// </summary>
	[UIDialogPath( DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_WorldMap" )]
	public class UIPopupDialog_WorldMap : UIPopupDialog
	{
		#region member
		//========================================================================================================================================
		//			Member
		//========================================================================================================================================

		[SerializeField] private UIWidget_StageSelect_TeamInfo _Prefab_TeamInfo_CurrentDeck;
		[SerializeField] private UIWidget_StageSelect_TeamInfo _Prefab_TeamInfo_OtherDeck;

		/// <summary>
		/// Static, so it is shared by every instance. An ID added here makes that dungeon widget
		/// receive an unlock flag of true on the next UpdateUI only.
		/// </summary>
		public static HashSet<int> _UnlockList = new HashSet<int>();

		private UIWidget_WorldMap_DungeonInfo[] _DungeonList;
		private List<UIWidget_StageSelect_TeamInfo> _TeamList = new List<UIWidget_StageSelect_TeamInfo>();
		private NetCommon.DeckInfo _DeckInfo;

		#endregion

		#region UI Overridder
		//========================================================================================================================================
		//			UI Overridder
		//========================================================================================================================================

		protected override void OnAwakeUI()
		{
			// Includes inactive children, so dungeon widgets hidden in the prefab are found too.
			// This must run before Find or UpdateUI use the array.
			_DungeonList = GetComponentsInChildren<UIWidget_WorldMap_DungeonInfo>( true );
		}

		private UIWidget_WorldMap_DungeonInfo Find( int indunID )
		{
			// Linear search that returns the first widget with the ID, or null when none matches.
			for( int i = 0; i < _DungeonList.Length; i++ )
			{
				if( _DungeonList[i]._Indun_ID == indunID )
					return _DungeonList[i];
			}

			return null;
		}
		public void Init(NetCommon.DeckInfo deckInfo)
		{
			_DeckInfo = deckInfo;
			UpdateUI();
		}

		public override void UpdateUI()
		{
			for( int i = 0; i < _DungeonList.Length; i++ )
			{
				_DungeonList[i].Init( this, _DeckInfo, _UnlockList.Contains(_DungeonList[i]._Indun_ID) );
			}

			// Cleared only after every widget has read it, so each unlock flag is used by exactly
			// one refresh.
			_UnlockList.Clear();

			UpdateTeamInfo();
		}

		private void UpdateTeamInfo()
		{
			// Markers from the previous refresh are despawned first so that repeated UpdateUI
			// calls do not stack them.
			for( int i = 0; i < _TeamList.Count; i++ )
			{
				Entity.Despawn( _TeamList[i].transform );
			}
			_TeamList.Clear();

			var deckInfoList = NetDataContainer.UserInfo.Deck_InfoList.DeckInfoList;
			// Groups decks by dungeon ID. For example, decks 0 and 2 both in dungeon 101 give one
			// entry, 101 -> [deck 0, deck 2], and one marker widget.
			var indunDeckInfoDic = new Dictionary<int, List<NetCommon.DeckInfo>>();
			for( int i = 0; i < deckInfoList.Count; i++ )
			{
				// Decks with IndunID 0 are left out of the grouping and get no marker.
				if (0 == deckInfoList[i].IndunID)
					continue;

				var stageIndun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(deckInfoList[i].IndunID);

				if (false == indunDeckInfoDic.ContainsKey(deckInfoList[i].IndunID))
				{
					indunDeckInfoDic.Add(deckInfoList[i].IndunID, new List<NetCommon.DeckInfo>());
				}

				indunDeckInfoDic[deckInfoList[i].IndunID].Add(deckInfoList[i]);
			}

			foreach (var info in indunDeckInfoDic)
			{
				var dungeonInfo = Find(info.Key);
				// Groups whose dungeon has no widget on this map get no marker.
				if (null == dungeonInfo)
					continue;

				// The group in the current deck's dungeon uses the current-deck template. Every
				// other group uses the other-deck template.
				if (_DeckInfo.IndunID == info.Key)
				{
					CreateCurrentDeckTeamInfo(dungeonInfo.transform, info.Value);
				}
				else
				{
					CreateOtherDeckTeamInfo(dungeonInfo.transform, info.Value);
				}
			}
			// Both templates end hidden even when no marker was spawned.
			_Prefab_TeamInfo_CurrentDeck.gameObject.SetActive(false);
			_Prefab_TeamInfo_OtherDeck.gameObject.SetActive(false);
		}

		private void CreateCurrentDeckTeamInfo( Transform pivot, List<NetCommon.DeckInfo> deckList )
		{
			// The template is active only while it is cloned. The clone sits at the dungeon
			// widget's origin and receives the whole deck group along with the current deck.
			_Prefab_TeamInfo_CurrentDeck.gameObject.SetActive( true );

			GameObject obj = Entity.Spawn( _Prefab_TeamInfo_CurrentDeck.transform ).gameObject;
			UIWidget_StageSelect_TeamInfo widget = obj.GetComponent<UIWidget_StageSelect_TeamInfo>();
			widget.transform.parent			= pivot;
			widget.transform.localScale		= Vector3.one;
			widget.transform.localPosition	= Vector3.zero;

			widget.Init(_DeckInfo, deckList);

			_Prefab_TeamInfo_CurrentDeck.gameObject.SetActive( false );
			_TeamList.Add(widget);
		}
		private void CreateOtherDeckTeamInfo( Transform pivot, List<NetCommon.DeckInfo> deckList )
		{
			_Prefab_TeamInfo_OtherDeck.gameObject.SetActive( true );

			GameObject obj = Entity.Spawn( _Prefab_TeamInfo_OtherDeck.transform ).gameObject;
			UIWidget_StageSelect_TeamInfo widget = obj.GetComponent<UIWidget_StageSelect_TeamInfo>();
			widget.transform.parent			= pivot;
			widget.transform.localScale		= Vector3.one;
			widget.transform.localPosition	= Vector3.zero;

			widget.Init(_DeckInfo, deckList);

			_Prefab_TeamInfo_OtherDeck.gameObject.SetActive( false );
			_TeamList.Add(widget);
		}


		public void OnMapSelected( UIWidget_WorldMap_DungeonInfo widget )
		{
			int indunID = widget._Indun_ID;
			var dungeonData = ExcelData.DataManager.Data_StageInstanceDungeon.Find( indunID );
			// Tutorial and Normal dungeons open stage selection. Any other type picks stage 1
			// directly and closes the map.
			if( ( DungeonType.Tutorial == dungeonData.DungeonType || DungeonType.Normal == dungeonData.DungeonType ) )
			{
				// The stage select popup gets the current deck and the chosen dungeon ID. This
				// branch does not hide the map.
				UIScreen_Popup.Show<UIPopupDialog_StageSelect>( "UIPopupDialog_StageSelect", false, ( UIPopupDialog_StageSelect dlg ) =>
				{
					dlg.Init( _DeckInfo, indunID );
				} );
			}
			else
			{
				UIEventCallback.EventCall( UIEvent.DeckWorldMapSelected, _DeckInfo, indunID, 1 );
				Hide();
			}
		}
		#endregion

		#region Local Method
		//========================================================================================================================================
		//			Local Method
		//========================================================================================================================================




		#endregion

		#region Contents Update Delegate
		//========================================================================================================================================
		//			Contents Update Delegate
		//========================================================================================================================================

		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add( Contents_BattleDeck.Event.UI_DeckGoCamp, gameObject, OnEvent_BattleDeck_UI_DeckGoCamp );
		}
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove( gameObject );
		}

		private void OnEvent_BattleDeck_UI_DeckGoCamp( params object[] args )
		{
			// Closes the map whenever the battle-deck go-camp event fires, without checking its
			// arguments.
			Hide();
		}

		#endregion

	}

}
