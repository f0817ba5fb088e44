/*
 * Lists the player's awakening runes whose RuneInfo.HeroID is zero or less, with an optional grade
 * filter, a detail slot for the selected rune, and detail and sell actions.
 * CreateAwakenRuneItemList rebuilds the filtered list and the scroll rows. UpdateUI then refreshes
 * the tier title, the list or empty group, and the selection, picking the widget of row 0 when
 * nothing is selected. The selection lives in _SelectItem and is cleared when the filter changes
 * or the selected rune sells out. The filter lives in _SelectItemGrade, where 0 means no filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_Warehouse/UIDialog_Warehouse_Rune")]
    public class UIDialog_Warehouse_Rune : UIDialogBase {
		#region Serialized field
		[SerializeField] private GameObject			_Group_ItemList			= null;
		[SerializeField] private GameObject			_Group_Empty			= null;
		[SerializeField] private UIDraggablePanel2			_ScrollView				= null;
		[SerializeField] private UIWidget_Slot_Item	_SelectItemInfo			= null;
		[SerializeField] private UILabel			_Label_Selected_Tier	= null;
		[SerializeField] private GameObject			_Group_Select_Tier		= null;
		[SerializeField] private GameObject			_Prefab_Widget_BagItemList	= null;
		#endregion Serialized field

		#region Private field
		/// <summary>
		/// The row widget currently marked selected. Null means UpdateSelectedItem will take the
		/// widget of row 0.
		/// </summary>
		private UIWidget_Warehouse_RuneItem		_SelectItem			= null;
		/// <summary>
		/// The grade filter: 0 keeps every grade, while 1 to 5 keep only runes whose table grade
		/// equals it. The title key is built from this value plus 3.
		/// </summary>
		private int								_SelectItemGrade	= 0;
		/// <summary>
		/// Counts every eligible rune before the grade filter is applied. It therefore decides the
		/// empty group, not the size of the filtered list.
		/// </summary>
		private int								_RuneCount			= 0;
		/// <summary>
		/// The filtered runes in row order; row indexes and GetItemIndex refer to this list.
		/// </summary>
		List<NetCommon.ItemInfo>				_AwakenRuneInfoList = new List<NetCommon.ItemInfo>();
		#endregion Private field

		#region Overrides
		protected override void OnAwakeUI()
		{
			base.OnAwakeUI();

			// Both groups and the row template start hidden until InitInfo decides which group to
			// show.
			_Group_Empty.SetActive(false);
			_Group_ItemList.SetActive(false);

			_Prefab_Widget_BagItemList.SetActive(false);
		}
		#endregion Overrides

		/// <summary>
		/// Resets the selection, sets the filter back to all grades and closes the tier picker
		/// before building, so each InitInfo starts unfiltered.
		/// </summary>
		public void InitInfo()
		{
			_SelectItem = null;
			_SelectItemGrade = 0;
			_Group_Select_Tier.gameObject.SetActive(false);

			CreateItemList();
			UpdateUI();
		}
		
		public override void UpdateUI()
		{
			// For example, filter 0 reads key IDS_WAREHOUSE2_title_3 and filter 5 reads
			// IDS_WAREHOUSE2_title_8.
			_Label_Selected_Tier.text = ExcelData.DataManager.GetString(string.Format("IDS_WAREHOUSE2_title_{0}", _SelectItemGrade + 3));
			// Uses the unfiltered count. With 5 eligible runes and a filter that matches none, the
			// item list group stays shown with no rows and the empty group stays hidden.
			_Group_ItemList.SetActive(_RuneCount == 0 ? false : true);
			_Group_Empty.SetActive(_RuneCount == 0 ? true : false);

			UpdateSelectedItem();
		}

		void CreateItemList()
		{
			CreateAwakenRuneItemList();
			// The drag position is set to 0,0 only on this full build. Tier changes and sell
			// rebuilds call CreateAwakenRuneItemList directly and keep the current position.
			_ScrollView.SetDragAmount(0, 0, false);
			_Group_ItemList.SetActive(_RuneCount == 0 ? false : true);
			_Group_Empty.SetActive(_RuneCount == 0 ? true : false);
		}
		
		void UpdateItemList()
		{
			_ScrollView.UpdateItemContentsAll();
		}

		/// <summary>
		/// Matches by serial number, so each rune maps to its own row even if two runes share an
		/// item id. Returns -1 when the SN is no longer listed.
		/// </summary>
		int GetItemIndex(long SN)
		{
			return _AwakenRuneInfoList.FindIndex((item) => { return item.SN == SN; });
		}


		void CreateAwakenRuneItemList()
		{
			MakeAwakenRuneItemList();

			// The row template is active only while Init runs, as in the hero and tactic lists.
			_Prefab_Widget_BagItemList.SetActive(true);
			_ScrollView.Init(_AwakenRuneInfoList.Count, UpdateUIListItemCallback);
			_Prefab_Widget_BagItemList.SetActive(false);
		}
		
		void UpdateUIListItemCallback(UIListItem item, int index)
		{
			UIWidget_Warehouse_RuneItem widgetInfo = item.Target.GetComponent<UIWidget_Warehouse_RuneItem>();
			widgetInfo.InitAwakenRuneInfo(this, _AwakenRuneInfoList[index]);
		}

		void UpdateSelectedItem()
		{
			// Row 0's widget is taken only when nothing is selected and that row has a target.
			// After a rebuild that cleared the selection, the first listed rune becomes selected.
			UIListItem listItem = _ScrollView.FindItem(0);
			if( _SelectItem == null && listItem != null && listItem.Target != null)
			{
				_SelectItem = listItem.Target.GetComponent<UIWidget_Warehouse_RuneItem>();
			}

			if (_SelectItem != null)
			{
				// The detail slot is filled from the selected widget's SN. With no selection and
				// no usable row 0, the slot is set empty.
				_SelectItem.SetSelected(true);
				_SelectItemInfo.InitItemInfo(_SelectItem.SN);
			}
			else
			{
				_SelectItemInfo.InitEmpty();
			}
		}
		
		List<NetCommon.ItemInfo> MakeAwakenRuneItemList()
		{
			List<NetCommon.ItemInfo> allRuneList = NetCommon.NetDataContainer.GetRuneList();
			_RuneCount = 0;

			_AwakenRuneInfoList.Clear();
			for (int i=0; i<allRuneList.Count; ++i)
			{
				// Runes with a HeroID above zero are left out and not counted.
				if(allRuneList[i].RuneInfo.HeroID > 0)
					continue;
				
				// The table is looked up by item id and grade together. Runes with no table entry
				// are neither counted nor listed.
				Data_Item genData = DataManager.Data_ItemAwakenRune.Find(new TwoKey(allRuneList[i].ID, allRuneList[i].Grade), false);
				if(genData == null)
					continue;

				// Counted before the grade filter below, so filtered-out runes still count toward
				// the total.
				++_RuneCount;

				// 초월석 등급 필터
				if(_SelectItemGrade > 0 && genData.Grade != _SelectItemGrade)
					continue;

				_AwakenRuneInfoList.Add(allRuneList[i]);
			}

			return _AwakenRuneInfoList;
		}

		public void OnSelectSlot(UIWidget_Warehouse_RuneItem widget)
		{
			// The previous widget is deselected here because UpdateUI only marks the new one as
			// selected.
			if(_SelectItem != null)
				_SelectItem.SetSelected(false);

			_SelectItem = widget;
			UpdateUI();
		}

		public void OnBttuon_SeletTier()
		{
			_Group_Select_Tier.gameObject.SetActive(true);
		}

		/// <summary>
		/// Tier buttons 1 to 6 set the filter to 0 to 5, so Tier1 removes the filter. Each one
		/// clears the selection, so the first row of the new list gets selected.
		/// </summary>
		public void OnButton_SelectTier1()
		{
			_Group_Select_Tier.gameObject.SetActive(false);
			_SelectItem = null;
			_SelectItemGrade = 0;

			CreateAwakenRuneItemList();
			UpdateUI();
		}

		public void OnButton_SelectTier2()
		{
			_Group_Select_Tier.gameObject.SetActive(false);
			_SelectItem = null;
			_SelectItemGrade = 1;

			CreateAwakenRuneItemList();
			UpdateUI();
		}

		public void OnButton_SelectTier3()
		{
			_Group_Select_Tier.gameObject.SetActive(false);
			_SelectItem = null;
			_SelectItemGrade = 2;

			CreateAwakenRuneItemList();
			UpdateUI();
		}

		public void OnButton_SelectTier4()
		{
			_Group_Select_Tier.gameObject.SetActive(false);
			_SelectItem = null;
			_SelectItemGrade = 3;

			CreateAwakenRuneItemList();
			UpdateUI();
		}

		public void OnButton_SelectTier5()
		{
			_Group_Select_Tier.gameObject.SetActive(false);
			_SelectItem = null;
			_SelectItemGrade = 4;

			CreateAwakenRuneItemList();
			UpdateUI();
		}

		public void OnButton_SelectTier6()
		{
			_Group_Select_Tier.gameObject.SetActive(false);
			_SelectItem = null;
			_SelectItemGrade = 5;

			CreateAwakenRuneItemList();
			UpdateUI();
		}

		public void OnButton_SelectTier_Close()
		{
			_Group_Select_Tier.gameObject.SetActive(false);
		}


		public void OnButtonDetailInfo()
		{
			if(_SelectItem == null)
				return;

			// The lambda reads _SelectItem when the popup's callback runs, not when the button is
			// pressed.
			UIScreen_Popup.Show<UIPopupDialog_AwakenRuneItemInfo>("UIPopupDialog_AwakenRuneItemInfo", false, (dlg) => {
				dlg.InitItemInfo(_SelectItem._RuneInfo);
			});
		}

		public void OnButtonSell()
		{
			if(_SelectItem == null)
				return;

			UIScreen_Popup.Show<UIPopupDialog_ItemSell>("UIPopupDialog_ItemSell", false, (dlg) => {
				dlg.InitItemInfo(_SelectItem.SN);
			});
		}

		protected override void OnAddContentsUpdater()
		{
			//이벤트 연결
			UIContentsUpdater.Add(Contents_Bag.Event.ItemSell, gameObject, OnEvent_Bag_ItemSell);
		}
		
		protected override void OnRemoveContentsUpdater()
		{
			//이벤트 연결 해제
			UIContentsUpdater.Remove(gameObject);
		}

		public void OnEvent_Bag_ItemSell(params object[] args)
		{
			// A sale that leaves Count at 0 rebuilds the list so the rune's row disappears. It
			// clears the selection only if that rune was the one selected. A partial sale just
			// redraws that rune's row.
			NetCommon.ItemInfo itemInfo	= (NetCommon.ItemInfo)args[0];

			// 다팔았을때!
			if(itemInfo.Count == 0)
			{
				if(_SelectItem != null && _SelectItem.SN == itemInfo.SN)
					_SelectItem = null;

				CreateAwakenRuneItemList();
			}
			else
			{
				_ScrollView.UpdateItemContents(GetItemIndex(itemInfo.SN));
			}
			
			UpdateUI();
		}
	}
}
