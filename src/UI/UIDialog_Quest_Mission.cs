/*
 * Lists achievement quests for a scrolling panel and shows how many are completed. _DataList is
 * built from the user's running and completed quest lists in three blocks: running and
 * completable, other running, then completed. The panel draws each row by passing only that
 * entry's Id to the slot widget. A Quest_Complete event adds the quests it opens, re-initialises
 * the panel and plays the completion effect on the completed quest's row.
 */
using System.Collections.Generic;
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Lobby_Quest/UIDialog_Quest_Mission")]
	public class UIDialog_Quest_Mission : UIDialogBase
	{
		[SerializeField]
		private UILabel				_Label_CompletCount;
		[SerializeField]
		private GameObject			_Prefab_Widget_QuestInfo;
		[SerializeField]
		private UIDraggablePanel2	_ScrollView;

		private int _CompleteCount;
		private List<Data_QuestAchievement> _DataList = new List<Data_QuestAchievement>();

		/// <summary>
		/// CreateList runs first because _CompleteCount is set while the list is built, and
		/// UpdateUI only formats it.
		/// </summary>
		public void	InitInfo()
		{
			CreateList();
			UpdateUI();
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
			UIWidget_Quest_Slot_Mission widgetSlot = item.Target.GetComponent<UIWidget_Quest_Slot_Mission>();
			widgetSlot.Init(this, _DataList[index].Id);
		}

		private void		MakeItemList()
		{
			_DataList.Clear();

			List<QuestInfo> runningList	= NetDataContainer.UserInfo.Quest_List.InfoList;
			List<int> completeIDList	= NetDataContainer.UserInfo.Quest_List.CompleteList;

			AddItemRunningList(true, runningList);
			AddItemRunningList(false, runningList);
			AddItemCompleteList(completeIDList);
		}

		/// <summary>
		/// Running IDs with no row in the achievement table are skipped, so quests of other kinds
		/// on the same running list stay out of this list.
		/// </summary>
		private void		AddItemRunningList(bool canCompleteState, List<QuestInfo> runningList)
		{
			for(int i = 0; i < runningList.Count; i++)
			{
				Data_QuestAchievement data = DataManager.Data_QuestAchievement.Find(runningList[i].ID, false) as Data_QuestAchievement;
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
			// Reset on each rebuild; only completed IDs found in the achievement table are
			// counted.
			_CompleteCount = 0;
			for(int i = 0; i < completeList.Count; i++)
			{
				Data_QuestAchievement data = DataManager.Data_QuestAchievement.Find(completeList[i], false) as Data_QuestAchievement;
				if(data == null)
				{
					continue;
				}
				_CompleteCount++;
				_DataList.Add(data);
			}
		}

		public override void	UpdateUI()
		{
			_Label_CompletCount.text = string.Format( DataManager.GetString("IDS_MISSION_title_3"), _CompleteCount );
		}

		public void			OnButtonQuestComplete(UIWidget_Quest_Slot_Mission widget)
		{
			// Uses the slot's quest info ID. The list itself changes only when the Quest_Complete
			// content event comes back.
			UIEventCallback.EventCall(UIEvent.Quest_Complete, widget._Info.ID);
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
			// OpenQuestIdList holds comma-separated quest IDs. Completable ones are inserted at
			// the top and the rest are appended after the completed block. IDs with no table row
			// are ignored, and an empty piece makes int.Parse throw.
			int runningQuestID = (int)args[0];
			Data_QuestAchievement updateData = DataManager.Data_QuestAchievement.Find(runningQuestID, false) as Data_QuestAchievement;
			if (null == updateData)
				return;

			if (!string.IsNullOrEmpty(updateData.OpenQuestIdList))
			{
				string[] openQuestIDList = updateData.OpenQuestIdList.Split(',');
				for (int i = 0; i < openQuestIDList.Length; i++)
				{
					int newOpenID		= int.Parse(openQuestIDList[i]);
					Data_QuestAchievement openData	= DataManager.Data_QuestAchievement.Find(newOpenID, false) as Data_QuestAchievement;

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

			_ScrollView.Init(_DataList.Count, UpdateUIListItemCallback);

			// Looked up after the inserts because they shift indices: a quest at index 2 moves to
			// 3 when one opened quest goes to the top.
			int itemIndex = GetItemIndex(runningQuestID);
			UIListItem item = _ScrollView.FindItem(itemIndex);
			if(item != null)
			{
				UIWidget_Quest_Slot_Mission slot = item.Target.GetComponent<UIWidget_Quest_Slot_Mission>();
				slot.PlayEffectQuestComplete();
			}
		}
	}
}
