/*
 * Shows every tactic definition in one scrolling list, with an empty-state panel and a label
 * showing how many tactics the user holds. InitInfo builds the ordered list and the rows, then
 * UpdateUI sets the label and the visible group. Each row widget is bound to the tactic id at its
 * index. Registered events redraw one row, or every row on item changes, without rebuilding or
 * reordering the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_Warehouse/UIDialog_Warehouse_Tactic")]
    public class UIDialog_Warehouse_Tactic : UIDialogBase {
		#region Serialized field
		[SerializeField] private GameObject	_Group_ItemList		= null;
		[SerializeField] private GameObject	_Group_Empty		= null;
		[SerializeField] private UIDraggablePanel2	_ScrollView			= null;
		[SerializeField] private UILabel	_Label_TotalAmount	= null;
		[SerializeField] private GameObject	_Prefab_Widget_BagItemList	= null;
		#endregion Serialized field

		#region Private field
		/// <summary>
		/// The order is summonable tactics by fragment count, then owned tactics by level, then the
		/// whole definition list by fragment count. Rows and ShowTacticInfoByIndex use indexes into
		/// this list.
		/// </summary>
		private List<ExcelData.Data_SkillTactic> _TacticDataList = new List<ExcelData.Data_SkillTactic>();
		#endregion Private field

		public void InitInfo()
		{
			CreateItemList();
			UpdateUI();
		}
		
		public override void UpdateUI()
		{
			// The total comes from the user's tactic info list, not from _TacticDataList, so it
			// can differ from the number of rows.
			_Label_TotalAmount.text = string.Format(ExcelData.DataManager.GetString("IDS_WAREHOUSE_title_3"), NetCommon.NetDataContainer.UserInfo.Tactic_InfoList.InfoList.Count.ToString());
			_Group_ItemList.SetActive(_TacticDataList.Count == 0 ? false : true);
			_Group_Empty.SetActive(_TacticDataList.Count == 0 ? true : false);
		}

		void CreateItemList()
		{
			MakeItemList();

			// The row template is active only while Init runs, so the template itself is not left
			// visible.
			_Prefab_Widget_BagItemList.SetActive(true);
			_ScrollView.Init(_TacticDataList.Count, UpdateUIListItemCallback);
			_Prefab_Widget_BagItemList.SetActive(false);
			_ScrollView.ResetPosition();
		}

		void MakeItemList()
		{
			List<ExcelData.Data_SkillTactic> dataList = TacticListGenerator.All(false);
			List<ExcelData.Data_SkillTactic> ownedHeroList = TacticListGenerator.OwnedTactic(dataList, true);
			ownedHeroList.Sort(new Sort_Tactic_Lv());
			// otherHeroList refers to dataList itself, so this sort also reorders the list that
			// CanSummonTactic reads next.
			List<ExcelData.Data_SkillTactic> otherHeroList = dataList;
			otherHeroList.Sort(new Sort_Tactic_FragmentCount());
			_TacticDataList = TacticListGenerator.CanSummonTactic(dataList, true);
			// The summonable result becomes the new list object, and the owned block and then
			// dataList are appended to it.
			_TacticDataList.Sort(new Sort_Tactic_FragmentCount());

			//정렬
			_TacticDataList.AddRange(ownedHeroList);
			_TacticDataList.AddRange(otherHeroList);
		}
		
		int GetItemIndex(int id)
		{
			// Returns -1 when the id is not listed.
			return _TacticDataList.FindIndex((item) => { return item.Id == id; });
		}

		void UpdateUIListItemCallback(UIListItem item, int index)
		{
			UIWidget_Warehouse_TacticItem widgetInfo = item.Target.GetComponent<UIWidget_Warehouse_TacticItem>();
			// The argument order differs from the hero dialog: owner, then id, then index.
			widgetInfo.Init(this, _TacticDataList[index].Id, index);
		}

		protected override void OnAddContentsUpdater()
		{
			//이벤트 연결
			UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_Summon, gameObject, OnEvent_TacticSummon);
			UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpStart, gameObject, OnEvent_Tactic_LvUpStart);
			// Item changes go to OnEvent_Item_Changed, which redraws all rows but skips UpdateUI,
			// so the label and groups stay as they are.
			UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, gameObject, OnEvent_Item_Changed);
			UIContentsUpdater.Add(Contents_Alarm.Event.Tactic_Level_Changed, gameObject, OnEvent_Tactic_Level_Changed);
			UIContentsUpdater.Add(Contents_Alarm.Event.Tactic_CanLvUpCompleteByTime, gameObject, OnEvent_Tactic_CanLvUpCompleteByTime);
			UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
		}
		
		protected override void OnRemoveContentsUpdater()
		{
			//이벤트 연결 해제
			UIContentsUpdater.Remove(gameObject);
		}

		void OnEvent_Tutorial_ContentsUpdate(params object[] args)
		{
			Contents_Tutorial.TutorialStep step		= (Contents_Tutorial.TutorialStep)(int)args[0];
			int					   contentsValue	= (int)args[1];
		}

		/// <summary>
		/// A null payload is ignored. Otherwise the tactic's row is redrawn in place and the total
		/// label is recomputed.
		/// </summary>
		public void OnEvent_TacticSummon(params object[] args)
		{
			NetCommon.TacticInfo tacticInfo = (NetCommon.TacticInfo)args[0];

			if (tacticInfo == null)
				return;

			_ScrollView.UpdateItemContents(GetItemIndex(tacticInfo.ID));

			UpdateUI();
		}

		public void OnEvent_Tactic_LvUpStart(params object[] args)
		{
			NetCommon.TacticInfo tacticInfo = (NetCommon.TacticInfo)args[0];

			if (tacticInfo == null)
				return;

			_ScrollView.UpdateItemContents(GetItemIndex(tacticInfo.ID));

			UpdateUI();
		}
		
		public void OnEvent_Item_Changed(params object[] args)
		{
			_ScrollView.UpdateItemContentsAll();
		}

		public void OnEvent_Tactic_Level_Changed(params object[] args)
		{
			NetCommon.TacticInfo tacticInfo = (NetCommon.TacticInfo)args[0];
			
			if (tacticInfo == null)
				return;
			
			_ScrollView.UpdateItemContents(GetItemIndex(tacticInfo.ID));
			
			UpdateUI();
		}

		public void OnEvent_Tactic_CanLvUpCompleteByTime(params object[] args)
		{
			NetCommon.TacticInfo tacticInfo = (NetCommon.TacticInfo)args[0];
			
			if (tacticInfo == null)
				return;
			
			_ScrollView.UpdateItemContents(GetItemIndex(tacticInfo.ID));
			
			UpdateUI();
		}

		public void ShowTacticInfoByIndex(int index)
		{
			// Out-of-range indexes are ignored, and so are tactics with no runtime info.
			if (index < 0 || _TacticDataList.Count <= index)
				return;

			NetCommon.TacticInfo tacticInfo = NetCommon.NetDataContainer.GetTacticInfo(_TacticDataList[index].Id);

			if (tacticInfo == null)
				return;

			UIScreen_Popup.Show<UIPopupDialog_TacticInfo>("UIPopupDialog_TacticInfo", false, (dlg) => {
				dlg.InitDeckInfo(this, null, tacticInfo);
			});
		}
	}
}
