/*
 * Shows one tactic in the warehouse list with a progress bar of owned fragment items. For a tactic
 * the player lacks, the bar measures fragments against the table's summon requirement. For an
 * owned tactic it measures them against the next level's research requirement. Listening for the
 * summon event starts only when the rebirth button is pressed and stops when the event arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using Utility;

namespace UI
{
	public class UIWidget_Warehouse_TacticItem : UIWidgetBase 
	{
		[SerializeField]
		UIWidget_Slot_Tactic _SlotInfo;

		[SerializeField]
		UIProgressBar _Progress_Rebirth;

		[SerializeField]
		UILabel _Label_Rebirth;

		[SerializeField]
		UIButton _Button_Rebirth;

		TacticInfo _TacticInfo;
		UIDialog_Warehouse_Tactic _Dlg_Parent;
		Data_SkillTactic _Data;
		Data_LvStatTacticSkill _DataLvStatNext;
		int _ID;
		int _Index;

		bool _ActiveState = true;

		public int TacticID
		{
			get
			{
				// Returns 0 for tactics not yet owned, while _ID keeps the table ID.
				if(_TacticInfo == null)
				{
					return 0;
				}
				return _TacticInfo.ID;
			}
		}

		public void Init(UIDialog_Warehouse_Tactic dlg_Parent, int id, int index)
		{
			_Dlg_Parent = dlg_Parent;
			_ID = id;
			_Index = index;
			UpdateUI();
		}

		public override void UpdateUI()
		{
			_TacticInfo = NetDataContainer.GetTacticInfo(_ID);
			_Data = DataManager.Data_SkillTactic.Find(_ID);
			if (_TacticInfo != null)
			{
				// Only refreshed for owned tactics, using the stats for level LV + 1; the else
				// branch below reads this value.
				_DataLvStatNext = LvStatCalculator.Data_LvStatTacticSkill(_ID, _TacticInfo.LV + 1);
			}
			SetActiveState(_TacticInfo != null);
			if (_TacticInfo == null) 
			{
				int itemcount = NetDataContainer.GetItemCount(_Data.ItemID);

				int totalItemCount = _Data.ItemCount;
				itemcount = Mathf.Min(itemcount, totalItemCount);
				// Example: 7 fragments against 10 gives 0.7 and 7/10 with the button hidden; 10 or
				// more shows 10/10 and the button.
				bool visible = (itemcount >= totalItemCount);

				_Button_Rebirth.gameObject.SetActive(visible);
				_Progress_Rebirth.value = (float)itemcount / (float)totalItemCount;
				_Label_Rebirth.text = string.Format("{0}/{1}", itemcount, totalItemCount);
				_SlotInfo.Init(_Data.Id, 0);
			}
			else 
			{
				int totalItemCount = _DataLvStatNext.Research_ByFragment;
				int itemcount = Mathf.Min(totalItemCount, NetDataContainer.GetItemCount(_Data.ItemID));
				_Progress_Rebirth.value = (float)itemcount / (float)totalItemCount;
				_Label_Rebirth.text = string.Format("{0}/{1}", itemcount, totalItemCount);

				// Owned tactics never show the rebirth button; their bar only reports progress.
				_Button_Rebirth.gameObject.SetActive(false);
				_SlotInfo.Init(_Data.Id, _TacticInfo.LV);
			}
			UpdateEnchantAlarm();
		}

		void UpdateEnchantAlarm()
		{
			if (null == _SlotInfo || _TacticInfo == null)
			{
				return;
			}
			_SlotInfo.SetAlarm(TacticAlarmDictionary.HaveUpgrade(_TacticInfo.ID));
		}

		protected override void OnAddContentsUpdater()
		{
		}

		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		public void OnEvent_Book_TacticSummon(params object[] args)
		{
			// Unregisters first, making this a one-shot listener armed by OnButton_Rebirth.
			UIContentsUpdater.Remove(gameObject);
			TacticInfo info = args[0] as TacticInfo;
			Init(_Dlg_Parent, info.ID, _Index);
		}

		public void OnButton_Rebirth()
		{
			// Removes this object's registrations before adding the summon listener, and adds it
			// before firing the request so the resulting event reaches this item.
			UIContentsUpdater.Remove(gameObject);
			UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_Summon, gameObject, OnEvent_Book_TacticSummon);
			UIEventCallback.EventCall(UIEvent.TacticSummon, _Data.Id);
		}

		public void SetActiveState(bool a)
		{
			_ActiveState = a;
			// Unowned tactics are drawn at half alpha.
			Utililty.SetAlphaChild(_SlotInfo.gameObject, a ? 1.0f : 0.5f);
		}

		public void OnButton_Selected()
		{
			if (_ActiveState == false) 
			{
				UIScreen_Popup.Show<UIPopupDialog_ItemInfo> ("UIPopupDialog_ItemInfo", false, (UIPopupDialog_ItemInfo dlg) => 
				{
					dlg.InitItemInfo (_Data.ItemID, 0);
				});
			}
			else 
			{
				if(_Data == null)
					return;
				UIScreen_Popup.Show<UIPopupDialog_TacticInfo> ("UIPopupDialog_TacticInfo", false, (UIPopupDialog_TacticInfo dlg) => 
				{
					dlg.InitDeckInfo (this, null, _TacticInfo);
				});
			}
		}

		public void OnButton_TacticInfo_Prev()
		{
			_Dlg_Parent.ShowTacticInfoByIndex(_Index - 1);
		}

		public void OnButton_TacticInfo_Next()
		{
			_Dlg_Parent.ShowTacticInfoByIndex(_Index + 1);
		}
	}
}
