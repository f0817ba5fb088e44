/*
 * Hosts the quest screen's three tabs, daily, mission and collecting, each backed by its own
 * dialog. A tab button hides every dialog already shown and marks its tab selected. It then shows
 * its dialog and calls InitInfo once the dialog is ready. Tab alarms show whether any quest of the
 * matching type can be completed, and they are refreshed on the alarm content event.
 */
using ExcelData;
using UnityEngine;

namespace UI
{
	public class UIScreen_Quest : UIScreenBase
	{
		[SerializeField]
		private UIWidget_Quest_TabButton[]	_ButtonTab;

		private UIDialog_Quest_Daily		_UIDialog_Quest_Daily;
		private UIDialog_Quest_Mission		_UIDialog_Quest_Mission;
		private UIDialog_Quest_Collecting	_UIDialog_Quest_Collecting;
		
		protected override void	OnShowUI()
		{
			// Each time the screen is shown, it refreshes the alarms and opens the daily tab.
			UpdateAlarm();
			OnButtonDaily();
		}

		void UpdateAlarm()
		{
			// Tab slots map by index: 0 daily, 1 achievement, 2 book. The tab buttons pass the
			// same indices to UpdateButtonPressState, so at least three tabs must be assigned.
			_ButtonTab[0].SetAlarm(QuestConditionDictionary.CanComplete(QuestType.Daily));
			_ButtonTab[1].SetAlarm(QuestConditionDictionary.CanComplete(QuestType.Achievement));
			_ButtonTab[2].SetAlarm(QuestConditionDictionary.CanComplete(QuestType.Book));
		}

		public void		OnButtonDaily()
		{
			CloseAllScreen();
			UpdateButtonPressState(0);

			ShowDlg<UIDialog_Quest_Daily>("UIDialog_Quest_Daily", false, delegate(UIDialog_Quest_Daily dlg)
			{
				// Stored in the callback so that CloseAllScreen can hide this dialog when another
				// tab opens; before the first show the field is null and is skipped.
				_UIDialog_Quest_Daily = dlg;
				_UIDialog_Quest_Daily.InitInfo();
			});
		}

		public void		OnButtonMission()
		{
			CloseAllScreen();
			UpdateButtonPressState(1);

			ShowDlg<UIDialog_Quest_Mission>("UIDialog_Quest_Mission", false, delegate(UIDialog_Quest_Mission dlg)
			{
				_UIDialog_Quest_Mission = dlg;
				_UIDialog_Quest_Mission.InitInfo();
			});
		}

		public void		OnButtonCollect()
		{
			CloseAllScreen();
			UpdateButtonPressState(2);

			ShowDlg<UIDialog_Quest_Collecting>("UIDialog_Quest_Collecting", false, delegate(UIDialog_Quest_Collecting dlg)
			{
				_UIDialog_Quest_Collecting = dlg;
				_UIDialog_Quest_Collecting.InitInfo();
			});
		}

		private void	CloseAllScreen()
		{
			if( null != _UIDialog_Quest_Daily)
			{
				_UIDialog_Quest_Daily.Hide();
			}
			if(null != _UIDialog_Quest_Mission)
			{
				_UIDialog_Quest_Mission.Hide();
			}
			if(null != _UIDialog_Quest_Collecting)
			{
				_UIDialog_Quest_Collecting.Hide();
			}
		}

		private void	UpdateButtonPressState(int selectID)
		{
			for( int i = 0; i < _ButtonTab.Length; i++ )
			{
				_ButtonTab[i].SetSelected(selectID == i);
			}
		}

		/// <summary>
		/// Returns false for an index outside the tab array.
		/// </summary>
		private bool	GetButtonPressState(int selectID)
		{
			for( int i = 0; i < _ButtonTab.Length; i++ )
			{
				if(selectID == i)
				{
					return _ButtonTab[i].IsSelected();
				}
			}
			return false;
		}

		//------------------------------------------------------------------
		// UIContentsUpdater
		//------------------------------------------------------------------

		protected override void	OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Alarm.Event.Quest_Complete_Changed,	gameObject,	OnEvent_Alarm_QuestChanged);
			UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
		}

		protected override void	OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		private void	OnEvent_Alarm_QuestChanged(params object[] args)
		{
			UpdateAlarm();
		}

		private void OnEvent_Guide_UIEvent(params object[] args)
		{
			// args[0] arrives as an int and is cast to the guide event enum; only the collect-tab
			// event is handled.
			Contents_Guide.GuideUIEvent guideEvent = (Contents_Guide.GuideUIEvent)(int)args[0];

			if(guideEvent == Contents_Guide.GuideUIEvent.UIEvent_4003_OnButton_CollectTab)
			{
				OnButtonCollect();
			}
		}
	}
}
