/*
 * Builds the quest-book list for a scrolling panel and shows how many of its quests are completed.
 * MakeItemList fills _DataList from the user's running and completed quest lists, and _ScrollView
 * then draws rows on demand through UpdateUIListItemCallback, which reads _DataList by row index.
 * Rows run in three blocks: running quests that can be completed, other running quests, then
 * completed quests. A Quest_Complete content event adds the quests it opens and re-initialises the
 * panel without rebuilding the list.
 */
using System.Collections.Generic;
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Lobby_Quest/UIDialog_Quest_Collecting")]
	public class UIDialog_Quest_Collecting : UIDialogBase
	{
		[SerializeField]
		private UILabel				_Label_CompletCount;
		[SerializeField]
		private GameObject			_Prefab_Widget_QuestInfo;
		[SerializeField]
		private UIDraggablePanel2	_ScrollView;

		private int _CompleteCount;
		private List<Data_QuestBook> _DataList = new List<Data_QuestBook>();

		/// <summary>
		/// CreateList must run before UpdateUI, because _CompleteCount is only counted while the
		/// list is built; otherwise the label would show 0 or an old count.
		/// </summary>
		public void	InitInfo()
		{
			CreateList();
			UpdateUI();
		}

		public override void	UpdateUI()
		{
			_Label_CompletCount.text = string.Format( DataManager.GetString("IDS_MISSION_title_3"), _CompleteCount );
		}

		private void		CreateList()
		{
			MakeItemList();
			_Prefab_Widget_QuestInfo.SetActive(true);
			_ScrollView.Init(_DataList.Count, UpdateUIListItemCallback);
			_Prefab_Widget_QuestInfo.SetActive(false);
			_ScrollView.ResetPosition();
		}

		private int		GetItemIndex(int id)
		{
			return _DataList.FindIndex(item => item.Id == id);
		}

		private void		UpdateUIListItemCallback(UIListItem item, int index)
		{
			UIWidget_Quest_Slot_CollectingGroup widgetSlot = item.Target.GetComponent<UIWidget_Quest_Slot_CollectingGroup>();
			widgetSlot.Init(this, _DataList[index]);
		}

		// ADD : 리스트 구성. 
		private void		MakeItemList()
		{
			// Example: running quests A (completable), B (not) and C (completable) with completed
			// list [D] give the order A, C, B, D and a complete count of 1.
			_DataList.Clear();

			List<QuestInfo> runningList	= NetDataContainer.UserInfo.Quest_List.InfoList;
			List<int> completeIDList	= NetDataContainer.UserInfo.Quest_List.CompleteList;

			AddItemRunningList(true, runningList);
			AddItemRunningList(false, runningList);
			AddItemCompleteList(completeIDList);
		}

		/// <summary>
		/// Called once per flag value, so each call walks the whole running list. IDs with no row
		/// in the quest-book table are skipped, so only quest-book quests are kept.
		/// </summary>
		private void		AddItemRunningList(bool canCompleteState, List<QuestInfo> runningList)
		{
			for(int i = 0; i < runningList.Count; i++)
			{
				Data_QuestBook data = DataManager.Data_QuestBook.Find(runningList[i].ID, false) as Data_QuestBook;
				if(data == null)
				{
					continue;
				}

				if(canCompleteState != QuestConditionDictionary.CanComplete(runningList[i].ID))
				{
					continue;
				}

				_DataList.Add(data);
			}
		}

		private void		AddItemCompleteList(List<int> completeList)
		{
			// Reset on each rebuild; only completed IDs that resolve to a table row are counted.
			_CompleteCount = 0;
			for(int i = 0; i < completeList.Count; i++)
			{
				Data_QuestBook data = DataManager.Data_QuestBook.Find(completeList[i], false) as Data_QuestBook;
				if(data == null)
				{
					continue;
				}
				_CompleteCount++;
				_DataList.Add(data);
			}
		}

		/// <summary>
		/// Only raises the UI event with the entry's Id; the list changes later, when the
		/// Quest_Complete content event reaches OnEvent_Quest_Complete.
		/// </summary>
		public void			OnButtonQuestComplete(UIWidget_Quest_Slot_CollectingGroup widget)
		{
			UIEventCallback.EventCall(UIEvent.Quest_Complete, widget._Data.Id);
		}

		//------------------------------------------------------------------
		// UIContentsUpdater
		//------------------------------------------------------------------

		protected override void	OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Quest.Event.Quest_Complete,	gameObject,	OnEvent_Quest_Complete);
		}

		protected override void	OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		//------------------------------------------------------------------
		
		//-----------------------------------------
		// ADD : 이벤트 
		//-----------------------------------------
		public void	OnEvent_Quest_Complete(params object[] args)
		{

			// args[0] is the completed quest's ID. OpenQuestIdList holds comma-separated quest
			// IDs: for "5,6" with 5 completable and 6 not, 5 goes to the top and 6 to the end,
			// after the completed block. An empty piece, as from a trailing comma, makes int.Parse
			// throw.
			int runningQuestID = (int)args[0];
			Data_QuestBook updateData = DataManager.Data_QuestBook.Find(runningQuestID, false) as Data_QuestBook;
			if (null == updateData)
				return;

			if (!string.IsNullOrEmpty(updateData.OpenQuestIdList))
			{
				string[] openQuestIDList = updateData.OpenQuestIdList.Split(',');
				for (int i = 0; i < openQuestIDList.Length; i++)
				{
					int newOpenID		= int.Parse(openQuestIDList[i]);
					Data_QuestBook openData	= DataManager.Data_QuestBook.Find(newOpenID, false) as Data_QuestBook;

					if (null != openData)
					{
						if (QuestConditionDictionary.CanComplete(openData.Id))
						{
							_DataList.Insert(0, openData);
						}
						else
						{
							_DataList.Add(openData);
						}
					}
				}
			}

			// Re-initialised so the panel picks up the new row count.
			_ScrollView.Init(_DataList.Count, UpdateUIListItemCallback);
		}
		
	}
}
