/*
 * Represents one tactic-slot tab in the tactic list dialog. InitInfo looks up the tactic in the
 * given slot and passes it to the embedded slot widget. SetEmtpy shows the tab as locked with the
 * slot hidden, and SetSelected switches between the normal and selected backgrounds. Clicks are
 * forwarded to the parent dialog passed in by either initializer.
 */
using ExcelData;
using NetCommon;
using Utility;
using UI;
using UnityEngine;

namespace UI
{
	public class UIWidget_BattleDeck_TabButton_TacticListInfo : UIWidgetBase
	{
		[SerializeField]
		public UIWidget_Slot_Tactic _Slot;

		[SerializeField]
		private UIButton _Button_Select;		// 선택 버튼.

		[SerializeField]
		private UISprite _Sprite_Background;

		[SerializeField]
		private UISprite _Sprite_Background_Selected;

		[SerializeField]
		private UISprite _Sprite_Background_Locked;

		// 전술 정보.
		NetCommon.TacticInfo _Info;

		// 슬롯 인덱스.
		[HideInInspector]
		public int _SlotIndex;

		// 부모 다이얼로그.
		UIDialog_BattleDeck_TacticList _ParentDlg;

		// 전술 정보 접근자.
		public NetCommon.TacticInfo Info {
			get { return _Info; }
		}

		// 정보 초기화.
		public void InitInfo( UIDialog_BattleDeck_TacticList dlg, int SlotIndex )
		{
			_ParentDlg = dlg;
			_SlotIndex = SlotIndex;

			// The slot index selects an entry from SlotList, and that entry is then looked up in
			// the tactic list.
			_Info = NetDataContainer.Tactic_InfoList.Find( NetDataContainer.Tactic_InfoList.SlotList[ SlotIndex ] );

			UpdateUI();
		}

		public override void UpdateUI()
		{
			_Slot.Init( _Info );
		}

		// 비어있는 상태로 표시
		public void SetEmtpy( UIDialog_BattleDeck_TacticList dlg, int SlotIndex )
		{
			_SlotIndex = SlotIndex;
			_ParentDlg = dlg;
			// Clearing _Info makes the Info accessor return null for an empty tab.
			_Info = null;

			_Sprite_Background_Locked.gameObject.SetActive( true );
			_Sprite_Background.gameObject.SetActive( false );
			_Sprite_Background_Selected.gameObject.SetActive( false );
			_Slot.gameObject.SetActive( false );
		}

		// 선택 상태 설정.
		public void SetSelected( bool s )
		{
			// This also re-shows the slot widget, so calling it on an empty tab makes that tab's
			// slot visible again.
			_Sprite_Background_Locked.gameObject.SetActive( false );
			_Sprite_Background.gameObject.SetActive( !s );
			_Sprite_Background_Selected.gameObject.SetActive( s );
			_Slot.gameObject.SetActive( true );
		}

		// 선택된 상태인지 얻기.
		public bool IsSelected()
		{
			return _Sprite_Background_Selected.gameObject.activeInHierarchy;
		}

		// 버튼 활성/비활성
		public void SetEnableButton( bool e )
		{
			Utililty.SetButtonEnable( e, _Button_Select );
			Utililty.SetAlphaChild( _Button_Select.gameObject, e ? 1.0f : 0.5f );
		}

		// 리스트 버튼.
		public void OnButton_Selected()
		{
			// A tab that was never initialized has no parent and ignores clicks.
			if ( null != _ParentDlg ) {
				_ParentDlg.OnSelectTab( this );
			}
		}
	}
}
