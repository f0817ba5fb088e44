/*
 * Hosts the warehouse tab bar and swaps between five dialogs, one per tab. Each tab handler hides
 * every dialog already shown, highlights its tab button and shows its own dialog. The dialog
 * reference is kept, and InitInfo is called, inside the show callback. Opening the screen
 * refreshes the upgrade alarms on the hero and tactic tabs and then selects the hero tab. Three
 * alarm events refresh those alarms while the screen is registered.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIScreen_Warehouse : UIScreenBase
        {
		#region Serialized field
		/// <summary>
		/// Indexed by tab: 0 hero, 1 tactic, 2 rune, 3 fragment, 4 equipment enchant. UpdateAlarm
		/// reads entries 0 and 1.
		/// </summary>
		[SerializeField] private UIWidget_Warehouse_TabButton[]	_ButtonTab;
		#endregion Serialized field

		#region Private field
		/// <summary>
		/// These references are set only in the ShowDlg callbacks. Each stays null until its tab's
		/// dialog has been shown once, and CloseAllScreen skips nulls.
		/// </summary>
		private UIDialog_Warehouse_Hero		_UIDialog_Warehouse_Hero		= null;
		private UIDialog_Warehouse_Tactic	_UIDialog_Warehouse_Tactic		= null;
		private UIDialog_Warehouse_Rune		_UIDialog_Warehouse_Rune		= null;
		private UIDialog_Warehouse_FragmentItemList	_UIDialog_Warehouse_FragmentItemList	= null;
		private UIDialog_Warehouse_EquipmentEnchantItemList	_UIDialog_Warehouse_EquipmentEnchantItemList	= null;
		#endregion Private field

		#region Overrides
		protected override void OnShowUI()
		{
			// Alarms are set before the hero tab opens.
			UpdateAlarm();

			OnButtonHero();
		}
		#endregion Overrides

		public void UpdateAlarm()
		{
			//Hero 알림
			_ButtonTab[0].SetAlarm(HeroAlarmDictionary.HaveUpgrade());

			//Tactic 알림
			_ButtonTab[1].SetAlarm(TacticAlarmDictionary.HaveUpgrade());
		}

		public void OnButtonHero()
		{
			// Hides the dialog of the previous tab before the new one is shown, so only one tab's
			// dialog is visible.
			CloseAllScreen();
			
			UpdateButtonPressState(0);

			// InitInfo runs inside the callback on every press of this tab, so each press rebuilds
			// the dialog's list.
			this.ShowDlg<UIDialog_Warehouse_Hero>("UIDialog_Warehouse_Hero", false, (dlg) => {
					_UIDialog_Warehouse_Hero = dlg;
					_UIDialog_Warehouse_Hero.InitInfo();
			});
		}
		
		public void OnButtonTactic()
		{
			CloseAllScreen();
			
			UpdateButtonPressState(1);

			this.ShowDlg<UIDialog_Warehouse_Tactic>("UIDialog_Warehouse_Tactic", false, (dlg) => {
					_UIDialog_Warehouse_Tactic = dlg;
					_UIDialog_Warehouse_Tactic.InitInfo();
			});
			
		}
		
		public void OnButtonRune()
		{
			CloseAllScreen();
			
			UpdateButtonPressState(2);

			this.ShowDlg<UIDialog_Warehouse_Rune>("UIDialog_Warehouse_Rune", false, (dlg) => {
				_UIDialog_Warehouse_Rune = dlg;
				_UIDialog_Warehouse_Rune.InitInfo();
			});
		}

		public void OnButtonFragment()
		{
			CloseAllScreen();
			
			UpdateButtonPressState(3);

			this.ShowDlg<UIDialog_Warehouse_FragmentItemList>("UIDialog_Warehouse_FragmentItemList", false, (dlg) => {
				_UIDialog_Warehouse_FragmentItemList = dlg;
				_UIDialog_Warehouse_FragmentItemList.InitInfo();
			});
		}

		public void OnButtonEquipmentEnchant()
		{
			CloseAllScreen();
			
			UpdateButtonPressState(4);

			this.ShowDlg<UIDialog_Warehouse_EquipmentEnchantItemList>("UIDialog_Warehouse_EquipmentEnchantItemList", false, (dlg) => {
				_UIDialog_Warehouse_EquipmentEnchantItemList = dlg;
				_UIDialog_Warehouse_EquipmentEnchantItemList.InitInfo();
			});
		}

		void CloseAllScreen()
		{
			if(_UIDialog_Warehouse_Hero != null)
			{
				_UIDialog_Warehouse_Hero.Hide();
			}
			
			if(_UIDialog_Warehouse_Tactic != null)
			{
				_UIDialog_Warehouse_Tactic.Hide();
			}
			
			if(_UIDialog_Warehouse_Rune != null)
			{
				_UIDialog_Warehouse_Rune.Hide();
			}

			if(_UIDialog_Warehouse_FragmentItemList != null)
			{
				_UIDialog_Warehouse_FragmentItemList.Hide();
			}

			if(_UIDialog_Warehouse_EquipmentEnchantItemList != null)
			{
				_UIDialog_Warehouse_EquipmentEnchantItemList.Hide();
			}
		}
		
		/// <summary>
		/// Selects only the entry at selectID. A value outside the array, such as 5 or -1, leaves
		/// every button deselected.
		/// </summary>
		void UpdateButtonPressState(int selectID)
		{
			for (int i = 0; i < _ButtonTab.Length; ++i)
			{
				_ButtonTab[i].SetSelected((selectID == i ) ? true : false);
			}
		}
		
		/// <summary>
		/// Returns the selected state of entry selectID, or false for an index outside the array.
		/// </summary>
		bool GetButtonPressState(int selectID)
		{
			for (int i=0; i<_ButtonTab.Length; ++i)
			{
				if(selectID == i)
				{
					return _ButtonTab[i].IsSelected();
				}
			}
			
			return false;
		}

		protected override void OnAddContentsUpdater()
		{
			// All three events just recompute both tab alarms.
			UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, gameObject, OnEvent_Alarm_ItemChanged);
			UIContentsUpdater.Add(Contents_Alarm.Event.Tactic_Level_Changed, gameObject, OnEvent_Tactic_Level_Changed);
			UIContentsUpdater.Add(Contents_Alarm.Event.Tactic_CanLvUpCompleteByTime, gameObject, OnEvent_Tactic_CanLvUpCompleteByTime);
		}

		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}
		
		void OnEvent_Alarm_ItemChanged(params object[] args)
		{
			UpdateAlarm();
		}
		
		void OnEvent_Tactic_Level_Changed(params object[] args)
		{
			UpdateAlarm();
		}
		
		void OnEvent_Tactic_CanLvUpCompleteByTime(params object[] args)
		{
			UpdateAlarm();
		}
	}
}
