/*
 * Runs one dungeon button on the world map, bound to a dungeon by an ID set in the inspector. Init
 * looks up the dungeon row, the deck placed in that dungeon and the user's dungeon record, works
 * out the lock state, plays a matching animator state and redraws. If the ID has no row in the
 * table, the button is hidden instead. A click checks summoner level, lock state and farming deck
 * ownership before sending OnMapSelected to the parent dialog by message. Guide events for the
 * mining and farming steps trigger the same click, but only on a button of that dungeon type.
 */
using System.Collections.Generic;
using NetCommon;
using ExcelData;
using InGame;
using Utility;
using UnityEngine;


namespace UI
{
	/// <summary>
	/// 맵 버튼 객체
	/// </summary>
	public class UIWidget_WorldMap_DungeonInfo : UIWidgetBase
	{
		#region member
		//========================================================================================================================================
		//			Member
		//========================================================================================================================================

		[SerializeField] public int _Indun_ID;								// 인던 아이디

		[SerializeField] private GameObject _Group_Unlock;					// 열린 상태
		[SerializeField] private GameObject _Group_Lock;					// 잠긴 상태

		[SerializeField] private UILabel _Label_IndunName;				// 인던 이름
		[SerializeField] private UILabel _Label_LimitLevel;				// 제한 레벨 이름
		[SerializeField] private UISprite _Sprite_LockIcon;				// 잠김 아이콘
		[SerializeField] private Color _Color_DungeonName_Normal;		// 인던 이름 기본 색깔
		[SerializeField] private Color _Color_DungeonName_Locked;		// 인던 이름 잠박힌 색깔

		private bool _IsLockState;										// 생성시 잠김 상태 체크
		private DeckInfo _DeckInfo;										// 현재 덱 정보
		private DeckInfo _IndunDeck;									// 인던에서 사용 중인 덱 정보
		private Data_StageInstanceDungeon _IndunData;					// 인던 데이타
		private IndunInfo _IndunInfo;									// 유저 인던 정보
		private UIPopupDialog _ParentDlg;								// 맵 선택시 보낼 부모

		private Animator _Animator;
		#endregion

		#region UI Overridder
		//========================================================================================================================================
		//			UI Overridder
		//========================================================================================================================================

		protected override void OnAwakeUI()
		{
		}

		#endregion

		#region Public Method
		//========================================================================================================================================
		//			Public Method
		//========================================================================================================================================
		public void Init(UIPopupDialog parent, DeckInfo curDeck, bool isUnlockState)
		{
			_ParentDlg = parent;
			_DeckInfo = curDeck;
			// Find gives null for an ID not in the table. The button is then hidden and the rest
			// of Init is skipped.
			_IndunData = DataManager.Data_StageInstanceDungeon.Find(_Indun_ID);

			if (_IndunData == null)
			{
				Debug.LogError(string.Format("[UIWidget_WorldMap_DungeonInfo] 인던 아이디로 데이터를 찾을수 없습니다. id = {0} 맵을 안보이게 합니다.", _Indun_ID));
				gameObject.SetActive(false);
				return;
			}

			// The first deck whose IndunID equals this dungeon's, or null when no deck is placed
			// here.
			_IndunDeck = NetDataContainer.Deck_InfoList.DeckInfoList.Find(deck => deck.IndunID == _Indun_ID);
			_IndunInfo = NetDataContainer.UserInfo.Indun_InfoList.Find(_Indun_ID);

			_IsLockState = IsLockState();
			_Animator = GetComponent<Animator>();

			// A locked dungeon always plays Locked. Otherwise the flag from the map chooses
			// between Unlock and Unlocked.
			if (_IsLockState)
			{
				_Animator.Play("Locked");
			}
			else if (isUnlockState)
			{
				_Animator.Play("Unlock");
			}
			else
			{
				_Animator.Play("Unlocked");
            }
            UpdateUI();
		}

		/// <summary>
		/// Locked when the summoner level from the user's Exp is below the dungeon's limit. It is
		/// also locked when a prerequisite dungeon is set and the user either has no record of it
		/// or has no clears of its stage numbered by its StageCount. The level label is shown only
		/// in the level case and hidden in the prerequisite cases.
		/// </summary>
		private bool IsLockState()
		{
			int summonerLv = ExcelData.DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
			// 소환사 레벨 체크
			if (_IndunData.LimitSummonerLv > summonerLv)
			{
				if (null != _Label_LimitLevel)
					_Label_LimitLevel.gameObject.SetActive( true );

				return true;
			}

			// 던전 클리어 여부
			if (_IndunData.LimitClearDungeonId > 0)
			{
				IndunInfo limitIndunInfo = NetDataContainer.GetIndunInfo( _IndunData.LimitClearDungeonId );

				if (null == limitIndunInfo)
				{
					if (null != _Label_LimitLevel)
						_Label_LimitLevel.gameObject.SetActive( false );

					return true;
				}

				Data_StageInstanceDungeon LimitStageInfoDungeonID = ExcelData.DataManager.Data_StageInstanceDungeon.Find(_IndunData.LimitClearDungeonId);
				// For example, a prerequisite with StageCount 10 needs stage 10 to have a
				// TotalStageClearCount above 0.
				StageInfo stageInfo = limitIndunInfo.GetStageInfo(LimitStageInfoDungeonID.StageCount, false);
				if (null == stageInfo || stageInfo.TotalStageClearCount <= 0)
				{
					if (null != _Label_LimitLevel)
						_Label_LimitLevel.gameObject.SetActive( false );

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns early when Init was given no current deck.
		/// </summary>
		public override void UpdateUI()
		{
			if (null == _DeckInfo)
				return;

			if (_IsLockState)
			{
				UpdateLock();
			}
			else
			{
				UpdateUnlock();
			}

			// The level text is set whatever the state; IsLockState decides whether the label is
			// visible.
			if( null != _Label_LimitLevel )
				_Label_LimitLevel.text = string.Format( "LV.{0}", _IndunData.LimitSummonerLv );
            _Label_IndunName.text = DataManager.GetString( _IndunData.Name );
		}

		private void UpdateUnlock()
		{
			_Group_Unlock.SetActive( !_IsLockState );
			_Group_Lock.SetActive( _IsLockState );

			if (null != _IndunDeck)
			{
				// The name turns to the normal colour only when a deck is placed here. Otherwise
				// it keeps the colour it already had.
				_Label_IndunName.color = _Color_DungeonName_Normal;	// 사용 중인 상태 표시
			}
		}

		private void UpdateLock()
		{
			_Group_Unlock.SetActive( !_IsLockState );
			_Group_Lock.SetActive( _IsLockState );
			_Label_IndunName.color = _Color_DungeonName_Locked;
		}

		/// <summary>
		/// The level check runs before the lock check so that a level shortfall gets its own
		/// message. A lock from an uncleared prerequisite gets the second message.
		/// </summary>
		public void OnButton_Select()
		{
			int summonerLv = ExcelData.DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);

			// 소환사 레벨 체크
			if( _IndunData.LimitSummonerLv > summonerLv )
			{
				UITalkInfoList.TalkInfo talk = GameConstData.Instance.UITalkInfoList.UI_Need_SummonerLv;

				PlayTalkWithMessage( GameConstData.Instance.UITalkInfoList.UI_Need_SummonerLv, DataManager.GetString("IDS_BTNNOTICE_9"), _Label_IndunName.transform );
				return;
			}

			// 잠김 상태 처리
			if( _IsLockState )
			{
				UITalkInfoList.TalkInfo talk = GameConstData.Instance.UITalkInfoList.UI_Need_SummonerLv;

				PlayTalkWithMessage( GameConstData.Instance.UITalkInfoList.UI_Need_SummonerLv, DataManager.GetString("IDS_BTNNOTICE_8"), _Label_IndunName.transform );
				return;
			}

			// A farming dungeon that already holds a different deck ignores the click without a
			// message.
			if( _IndunData.DungeonType == DungeonType.Farming && null != _IndunDeck && _IndunDeck.ID != _DeckInfo.ID )
			{
				return;
			}

			if( null == _ParentDlg )
				return;
			// SendMessage calls OnMapSelected by name on the parent's game object, so any parent
			// dialog with that method receives this widget.
			_ParentDlg.SendMessage( "OnMapSelected", this );
		}

		#region Contents Update Delegate
		//========================================================================================================================================
		//			Contents Update Delegate
		//========================================================================================================================================

		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
		}
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove( gameObject );
		}

		private void OnEvent_Guide_UIEvent(params object[] args)
		{
			Contents_Guide.GuideUIEvent guideUIEvent = (Contents_Guide.GuideUIEvent)(int)args[0];
			// Each button with this handler checks its own dungeon type, so only mining buttons
			// respond to this event and only farming buttons to the next.
			if (guideUIEvent == Contents_Guide.GuideUIEvent.UIEvent_4005_OnButton_SelectMining)
			{
				if (_IndunData.DungeonType == ExcelData.DungeonType.Mining)
				{
					OnButton_Select();
				}
			}
			else if (guideUIEvent == Contents_Guide.GuideUIEvent.UIEvent_4008_OnButton_SelectFarming)
			{
				if (_IndunData.DungeonType == ExcelData.DungeonType.Farming)
				{
					OnButton_Select();
				}
			}
		}
		#endregion
		#endregion
	}

}
