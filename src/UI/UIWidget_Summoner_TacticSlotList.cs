/*
 * Builds four tactic slot widgets under a grid on the first refresh and fills each with the tactic
 * in the matching slot. UpdateUI refreshes contents and then visibility, which comes from per-slot
 * tutorial settings. Tutorial and tactic-change events re-run one or both of these steps.
 * ShowTacticInfoByIndex lets other code trigger a slot's use-skill handler by index.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using UI;
using UnityEngine;

namespace UI
{
	public class UIWidget_Summoner_TacticSlotList : UIWidgetBase
	{
		// 리스트 표시 객체.
		[SerializeField]
		UIGrid _GridList;

		// 슬롯 프리팹.
		[SerializeField]
		GameObject _Slot;

		// UI 생성 여부.
		bool _created = false;
		List<UIWidget_PlayInfo_TacticSlot> _slotList = new List<UIWidget_PlayInfo_TacticSlot>();

		//-----------------------------------------------------------------------
		// 전술 표시 객체 생성하기
		void CreateTacticSkillList()
		{
			// Slots are created only once, and later calls reuse them.
			if ( _slotList.Count > 0) return;
			// The template is enabled while cloning so the clones start active, then disabled so
			// that only the clones appear.
			_Slot.SetActive( true );
			for ( int i=0 ; i<4 ; ++i )
			{
				GameObject obj = Instantiate( _Slot ) as GameObject;
				UIWidget_PlayInfo_TacticSlot slot = obj.GetComponent<UIWidget_PlayInfo_TacticSlot>();
				// Parenting the clone to the grid and resetting its scale places it in the grid at
				// layout size.
				slot.transform.parent = _GridList.transform;
				slot.transform.localScale = Vector3.one;

				_slotList.Add( slot );
			}

			_Slot.SetActive( false );
			_GridList.Reposition();
		}

		// 내용 업데이트
		public override void UpdateUI()
		{
			CreateTacticSkillList();

			Tactic_InfoList tactics = NetDataContainer.Tactic_InfoList;
			
			for( int i=0 ; i<_slotList.Count ; ++i ) 
			{
				// Slot i of the list shows the tactic held in slot i.
				TacticInfo info = NetDataContainer.GetTacticInfoBySlot( i );
				_slotList[i].Initialize( this, i, info );
			}
			_GridList.Reposition();
			UpdateSlotVisible();
		}

		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add( Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate );
			UIContentsUpdater.Add( Contents_Tutorial.Event.Event_UIVisible, gameObject, OnEvent_Tutorial_UIVisible );
			UIContentsUpdater.Add( Contents_Tactic.Event.Tactic_Change, gameObject, OnEvent_Tactic_Change );
		}

		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove( gameObject );
		}

		// UI 보이기 처리.
		private void OnEvent_Tutorial_UIVisible( params object[] args )
		{

			// The element and state arguments are read, but visibility is recomputed for all four
			// slots.
			Tutorial_Function_UIVisible.UIElement id = (Tutorial_Function_UIVisible.UIElement)(int)args[ 0 ];
			bool state = (bool)args[ 1 ];

			UpdateSlotVisible();
		}

		private void UpdateSlotVisible()
		{
			// Indexes slots 0 to 3 directly, so CreateTacticSkillList must have run before this.
			_slotList[0].gameObject.SetActive( Tutorial_Function_UIVisible.IsVisible( Tutorial_Function_UIVisible.UIElement.SlotList_TacticSlot1 ) );
			_slotList[1].gameObject.SetActive( Tutorial_Function_UIVisible.IsVisible( Tutorial_Function_UIVisible.UIElement.SlotList_TacticSlot2 ) );
			_slotList[2].gameObject.SetActive( Tutorial_Function_UIVisible.IsVisible( Tutorial_Function_UIVisible.UIElement.SlotList_TacticSlot3 ) );
			_slotList[3].gameObject.SetActive( Tutorial_Function_UIVisible.IsVisible( Tutorial_Function_UIVisible.UIElement.SlotList_TacticSlot4 ) );
			_GridList.Reposition();
		}

		// 튜토 상태 변경시 갱신.
		private void OnEvent_Tutorial_ContentsUpdate( params System.Object[] args )
		{
			Contents_Tutorial.TutorialStep step = (Contents_Tutorial.TutorialStep)(int)args[0];
			int mapid = (int)args[1];
		}

		private void OnEvent_Tactic_Change( params object[] args )
		{
			int actorid = (int)args[0];
			int skillid = (int)args[1];
			// Any tactic change rebuilds the contents of every slot.
			UpdateUI();
		}

		public void ShowTacticInfoByIndex( int index )
		{
			// Out-of-range indexes are ignored.
			if( 0 > index || _slotList.Count <= index )
				return;
			
			_slotList[index].OnButton_UseSkill();            
		}
	}
}
