/*
 * Lists the player's runes whose ID matches a requested rune ID and that no hero is using, lets
 * one be picked, shows its stats, and sends the choice for a hero. InitInfo stores the hero and
 * rune ID, fetches the rune list, rebuilds the slot list through UpdateUI, then selects the first
 * slot if there is one. UpdateUI clears the old slots, clones a template slot into a table for
 * each matching rune, and refreshes the selected-rune panel. Each slot is handed this dialog
 * through InitAwakenRuneInfo. OnButton_Select raises a RuneSwitch UI event with the hero and the
 * chosen slot's SN, and asks for confirmation first when the hero already has a rune in that
 * direction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ExcelData;
using NetCommon;
using UnityEngine;


namespace UI
{

	/// <summary>
	/// 각인 장착
	/// </summary>
	[UIDialogPath( DialogResType.Resources, "Dialog/Dlg_PopupRune/UIPopupDialog_RuneSwitch" )]
	public class UIPopupDialog_RuneSwitch: UIPopupDialog
	{
		#region member
		//========================================================================================================================================
		//			Member
		//========================================================================================================================================
		[SerializeField] private UILabel _Label_RuntStatType;				// 룬 타입
		/// <summary>
		/// Template for rune slots. It is reparented under the dialog on awake and is active only
		/// while clones are made from it.
		/// </summary>
		[SerializeField] private GameObject _Widget_ItemSlot;				// 룬 아이템 슬롯
		[SerializeField] private UITable _Table_RuneList;					// 룬 테이블
		[SerializeField] private UIWidget_RuneSwitch_Slot _Widget_SelectedItemSlot;		// 선택한 룬 슬롯
		[SerializeField] private GameObject _Group_Desc_AwakenRune;			// 각인의룬 설명
		[SerializeField] private UILabel _Label_Selected_Stat;				// 선택한 룬 기본 스텟
		[SerializeField] private UILabel _Label_Selected_BonusStat;			// 선택한 룬 보너스 스텟
		[SerializeField] private UILabel _Label_Empty;						// 비어있을 경우 표시

		//
		[HideInInspector] public HeroInfo _HeroInfo;						// 무장

		//
		private int _RuneID;
		/// <summary>
		/// Fetched again on each InitInfo and filtered by CreateAwakenRuneList on every UpdateUI.
		/// </summary>
		private List<ItemInfo> _AwakenRuneInfoList;
		/// <summary>
		/// Holds the slots spawned by the latest UpdateUI. RemoveAll clears it before each rebuild.
		/// </summary>
		private List<UIWidget_RuneSwitch_Slot> _RuneSwitchSlotList = new List<UIWidget_RuneSwitch_Slot>();
		/// <summary>
		/// The highlighted slot. InitInfo resets it to null, and only OnSelectSlot sets it.
		/// </summary>
		private UIWidget_RuneSwitch_Slot _Selected;

		//
		static System.Action _ClickEvent;

		bool dirtyFlag = false;
		#endregion
		
		#region UI Overridder
		//========================================================================================================================================
		//			UI Overridder
		//========================================================================================================================================
		protected override void OnAwakeUI()
		{
			_Widget_ItemSlot.transform.parent = transform;
		}

		public void InitInfo(HeroInfo heroInfo, int runeID)
		{
			dirtyFlag = true;
			// Cleared before the rebuild so that UpdateSelectInfo does not show a slot from the
			// previous list.
			_Selected = null;
			_HeroInfo = heroInfo;
			_AwakenRuneInfoList = NetDataContainer.GetRuneList();

			_RuneID = runeID;
			
			UpdateUI();

			// With no matching runes the selection stays null, so the selected panel stays hidden
			// and only the empty label shows.
			if (_RuneSwitchSlotList.Count > 0)
			{
				OnSelectSlot(_RuneSwitchSlotList[0]);
			}
		}

		public override void UpdateUI()
		{
			RemoveAll();
			// The template is active only while CreateAwakenRuneList clones it, then hidden again
			// so it never shows in the dialog itself.
			_Widget_ItemSlot.gameObject.SetActive( true );
			CreateAwakenRuneList();
			_Widget_ItemSlot.gameObject.SetActive( false );

			// Lays out the newly parented slots in the table.
			_Table_RuneList.Reposition();

			// The rune-type title comes from a string key built from the rune ID, e.g. ID 3 looks
			// up IDS_RUNETYPE_3.
			_Label_RuntStatType.text = DataManager.GetString( string.Format( "IDS_RUNETYPE_{0}", _RuneID ) );

			_Label_Empty.gameObject.SetActive(_RuneSwitchSlotList.Count == 0);

			UpdateSelectInfo();
		}

		private void UpdateSelectInfo()
		{
			if (null == _Selected)
			{
				_Group_Desc_AwakenRune.SetActive( false );
				_Widget_SelectedItemSlot.gameObject.SetActive(false);
				return;
			}

			_Widget_SelectedItemSlot.gameObject.SetActive( true );
			_Group_Desc_AwakenRune.SetActive( true );
			_Widget_SelectedItemSlot.InitAwakenRuneInfo( this, _Selected._RuneInfo );

			UpdateStatInfo();
		}

		private void UpdateStatInfo()
		{
			// Returns early and leaves both stat labels as they were when the selected slot or its
			// rune data is missing.
			if ( null == _Selected || null == _Selected._RuneInfo || null == _Selected._RuneInfo.RuneInfo )
				return;

			RuneInfo runeInfo = _Selected._RuneInfo.RuneInfo;

			StringBuilder buf = new StringBuilder();
			for (int i = 0; i < runeInfo.StatInfoList.Count; i++)
			{
				// The stat type's name is parsed as the TooltipType member of the same name to get
				// its display name, so every stat type needs a TooltipType member with a matching
				// name, or Enum.Parse throws.
				string statName = Tooltip.GetStatName((TooltipType)(int)Enum.Parse(typeof(TooltipType), runeInfo.StatInfoList[i].StatType.ToString()));
				// Each stat is written as "name +value" with one decimal, e.g. a value of 12 gives
				// "+12.0". Lines are joined by newlines with no trailing newline.
				buf.Append(string.Format("{0} +{1}", statName, runeInfo.StatInfoList[i].StatValue.ToString("F1")));

				if (i < runeInfo.StatInfoList.Count - 1)
				{
					buf.Append("\n");
				}
			}

			_Label_Selected_Stat.text = buf.ToString();

			// The bonus label is only written when an extra stat exists. Otherwise it is
			// cleared.
			if (null != runeInfo.ExtraStat)
			{
				StringBuilder buf1 = new StringBuilder();
				string statName = Tooltip.GetStatName((TooltipType)(int)Enum.Parse(typeof(TooltipType), runeInfo.ExtraStat.StatType.ToString()));
				buf1.Append(string.Format("{0} +{1}", statName, runeInfo.ExtraStat.StatValue.ToString("F1")));
				_Label_Selected_BonusStat.text = buf1.ToString();
			}
			else
			{
				_Label_Selected_BonusStat.text = string.Empty;
			}
		}

		public void OnSelectSlot( UIWidget_RuneSwitch_Slot slot )
		{
			// The previous slot is unhighlighted first so that only one slot shows as selected.
			if (null != _Selected)
				_Selected.SetSelect(false);

			_Selected = slot;

			// Expects a non-null slot.
			_Selected.SetSelect( true );
			UpdateSelectInfo();
		}
		#endregion

		#region Local Method
		//========================================================================================================================================
		//			Local Method
		//========================================================================================================================================
		private void CreateAwakenRuneList()
		{
			for( int i = 0; i < _AwakenRuneInfoList.Count; ++i )
			{
				// Entries without rune data cannot be shown or filtered further, so they are
				// skipped first.
				if( null == _AwakenRuneInfoList[i].RuneInfo )
					continue;

				// 타입에 맞게
				if( _RuneID != _AwakenRuneInfoList[i].ID )
					continue;

				// 사용중인 놈은 제외
				if( 0 < _AwakenRuneInfoList[i].RuneInfo.HeroID )
					continue;

				//
				GameObject slot = Entity.Spawn( _Widget_ItemSlot.transform ).gameObject;
				UIWidget_RuneSwitch_Slot script = slot.GetComponent<UIWidget_RuneSwitch_Slot>();
				// Each clone is moved under the table with unit scale and zero position. The
				// table's Reposition call in UpdateUI places it afterwards.
				script.transform.parent			= _Table_RuneList.transform;
				script.transform.localScale		= Vector3.one;
				script.transform.localPosition	= Vector3.zero;

				script.InitAwakenRuneInfo( this, _AwakenRuneInfoList[i] );

				_RuneSwitchSlotList.Add(script);
			}
		}

		private void RemoveAll()
		{
			_RuneSwitchSlotList.Clear();

			// The child count is taken before the loop and child 0 is despawned on each pass.
			// DetachChildren then unparents anything still under the table.
			int count = _Table_RuneList.transform.childCount;
			for( int i = 0; i < count; i++ )
			{
				Entity.Despawn( _Table_RuneList.transform.GetChild( 0 ) );
			}

			_Table_RuneList.transform.DetachChildren();
		}

		public void OnButton_Select()
		{
			if ( null == _Selected )
				return;

			// RuneSNList is indexed by the rune's Direction. A positive SN there means the hero
			// already has a rune in that position, which leads to the warning dialog.
			bool alreadyMounted = _HeroInfo.RuneSNList[_Selected._RuneInfo.RuneInfo.Direction] > 0;
			if (alreadyMounted)
			{
				string title = DataManager.GetString("IDS_RUNEWarnig_title_1");
				string text = DataManager.GetString("IDS_RUNEWarnig_title_2");
				// On OK the same event and Hide run as on the direct path. Cancel does nothing and
				// leaves the dialog open.
				UIScreen_SystemPopup.instance.ShowDialog_OkCancel(title, text, () =>
				{
					UIEventCallback.EventCall(UIEvent.RuneSwitch, _HeroInfo, _Selected.SN);
					Hide();
				}, () =>
				{
				});

			}
			else
			{
				UIEventCallback.EventCall(UIEvent.RuneSwitch, _HeroInfo, _Selected.SN);
				Hide();

			}
		}
		#endregion

		#region Contents Update Delegate
		//========================================================================================================================================
		//			Contents Update Delegate
		//========================================================================================================================================

		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
			UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
		}
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove( gameObject );
		}

		private void OnEvent_Guide_UIEvent(params object[] args)
		{
			Contents_Guide.GuideUIEvent guideEvent = (Contents_Guide.GuideUIEvent)(int)args[0];
			// The guide's switch-rune event takes the same path as the select button, including
			// the confirmation when a rune is already mounted.
			if (guideEvent == Contents_Guide.GuideUIEvent.UIEvent_4012_OnButton_SwitchRune)
			{
				OnButton_Select();
			}
		}

		private void OnEvent_Tutorial_ContentsUpdate( params object[] args )
		{
			Contents_Tutorial.TutorialStep tutorialStep = (Contents_Tutorial.TutorialStep)(int)args[0];
			int simpleEffectDataID = (int)args[1];
		}

		#endregion
	}

}
