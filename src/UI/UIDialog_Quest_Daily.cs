/*
 * Lists daily quests for a scrolling panel and shows the time left until the daily reset. Rows
 * come from the whole daily quest table: quests not yet completed that can be completed, then the
 * rest not yet completed, then the ones on the user's daily complete list. A one-second repeating
 * timer refreshes the countdown. A Quest_Complete event refreshes only the matching row and plays
 * its effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Lobby_Quest/UIDialog_Quest_Daily")]
	public class UIDialog_Quest_Daily : UIDialogBase
	{
		[SerializeField]
		private UILabel				_Label_RemainTime;
		[SerializeField]
		private UIDraggablePanel2	_ScrollView;
		[SerializeField]
		private GameObject			_Prefab_Widget_QuestInfo;

		private int _CompleteCount;
		private List<Data_QuestDaily> _DataList = new List<Data_QuestDaily>();

		public void	InitInfo()
		{
			CreateList();
			UpdateUI();
		}

		public override void	UpdateUI()
		{
			// Cancelled first so that repeated UpdateUI calls keep a single repeating timer
			// instead of stacking them; the first tick runs at once.
			CancelInvoke("RemainTimeCheck");
			InvokeRepeating("RemainTimeCheck", 0.0f, 1f);
		}

		void	RemainTimeCheck()
		{
			// Seconds left until reset are the reset time minus the current UTC time converted
			// with DataManager.GMT. Example: 3725 seconds formats as 01:02:05 through
			// TimeSpan.ToString.
			long systemResetTimeTotalSecond = Utililty.GetSystemResetTimeTotalSecond() - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
			TimeSpan span			= TimeSpan.FromSeconds(systemResetTimeTotalSecond);
			_Label_RemainTime.text	= string.Format( DataManager.GetString("IDS_MISSION_title_1"), span.ToString() );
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

		private void	UpdateUIListItemCallback(UIListItem item, int index)
		{
			UIWidget_Quest_Slot_Daily widgetSlot = item.Target.GetComponent<UIWidget_Quest_Slot_Daily>();
			widgetSlot.Init(this, _DataList[index]);
		}

		private void		MakeItemList()
		{
			_DataList.Clear();

			AddItemRunningList(true);
			AddItemRunningList(false);
			AddItemCompleteList(NetDataContainer.UserInfo.Quest_DailyCompleteList.InfoList);
		}

		/// <summary>
		/// Walks the whole daily table, not a server-side running list. Every quest already on the
		/// daily complete list is skipped, so a quest appears only once, either here or in the
		/// completed block.
		/// </summary>
		private void		AddItemRunningList(bool canCompleteState)
		{
			var enumerator = DataManager.Data_QuestDaily.GetEnumerator();
			while(enumerator.MoveNext())
			{
				Data_QuestDaily data = enumerator.Value as Data_QuestDaily;
				if( data == null )
				{
					continue;
				}
				QuestInfo info = NetDataContainer.UserInfo.Quest_DailyCompleteList.InfoList.Find(info2 => info2.ID == data.Id);
				if(info != null)
				{
					continue;
				}

				if(canCompleteState != QuestConditionDictionary.CanComplete(data.Id))
				{
					continue;
				}

				_DataList.Add(data);
			}
		}

		/// <summary>
		/// Reset on each rebuild; only completed IDs found in the daily table are counted and
		/// listed.
		/// </summary>
		private void		AddItemCompleteList(List<QuestInfo> completeList)
		{
			_CompleteCount = 0;
			for(int i = 0; i < completeList.Count; i++)
			{
				Data_QuestDaily data = DataManager.Data_QuestDaily.Find(completeList[i].ID, false) as Data_QuestDaily;
				if(data == null)
				{
					continue;
				}
				_CompleteCount++;
				_DataList.Add(data);
			}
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
			// The list is not rebuilt, so the row stays at its index. GetItemIndex gives -1 when
			// no entry matches, and the effect plays only when FindItem returns an item for the
			// index.
			int id = (int)args[0];
			int index = GetItemIndex(id);
			_ScrollView.UpdateItemContents(index);

			UIListItem item = _ScrollView.FindItem(index);
			if(item != null)
			{
				UIWidget_Quest_Slot_Daily targetItem = item.Target.GetComponent<UIWidget_Quest_Slot_Daily>();
				targetItem.PlayEffectQuestComplete();
			}
		}


	}
}
