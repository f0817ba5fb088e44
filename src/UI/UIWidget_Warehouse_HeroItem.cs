/*
 * Shows one hero in the warehouse list: its slot and a progress bar of owned items against what
 * the next step needs. For a hero the player lacks, that step is summoning from fragment items.
 * For an owned hero it is the next awakening, looked up in the awakening table by hero ID and
 * awakening level. The widget refreshes when items change or a matching hero is summoned, and its
 * buttons open item or hero info popups or ask the parent dialog to move to a neighbouring index.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using Utility;

namespace UI
{
	public class UIWidget_Warehouse_HeroItem : UIWidgetBase 
	{
		[SerializeField]
		UIWidget_Slot_Hero _SlotInfo;

		[SerializeField]
		UIProgressBar _Progress_Rebirth;

		[SerializeField]
		UILabel _Label_Rebirth;

		[SerializeField]
		UIButton _Button_Rebirth;

		[SerializeField]
		UIButton _Button_Select;

		Data_UnitHero _Data;
		Data_ReincarnationHeroAwake _DataAwake;
		HeroInfo _HeroInfo;
		int _ID;
		UIDialog_Warehouse_Hero _Dlg_Parent;
		int _Index;

		/// <summary>
		/// False while the hero is not owned; it picks which popup OnButton_Selected opens.
		/// </summary>
		bool _ActiveState = true;
		public int HeroID
		{
			get
			{
				return _ID;
			}
		}
		public void Init(int index, UIDialog_Warehouse_Hero parent, int id)
		{
			_Index = index;
			_Dlg_Parent = parent;
			_ID = id;
			_SlotInfo.gameObject.SetActive(true);
			_Progress_Rebirth.gameObject.SetActive(true);
			_Button_Select.gameObject.SetActive(true);
			UpdateData();
			UpdateUI();
		}

		void UpdateData()
		{
			_HeroInfo = NetDataContainer.GetHeroInfo(_ID);
			_Data = DataManager.Data_UnitHero.Find(_ID);
			if (_HeroInfo == null)
			{
				// Unowned heroes use the awakening row for the hero's starting awakening level.
				_DataAwake = DataManager.Data_ReincarnationHeroAwake.Find(
					new TwoKey(_ID, _Data.StartAwake));
			}
			else
			{
				// Owned heroes look up the next awakening level; when no row exists for it, the
				// current level's row is used instead.
				_DataAwake = DataManager.Data_ReincarnationHeroAwake.Find(
					new TwoKey(_ID, _HeroInfo.Awake + 1));
				if (_DataAwake == null)
				{
					_DataAwake = DataManager.Data_ReincarnationHeroAwake.Find(
						new TwoKey(_ID, _HeroInfo.Awake));
				}
			}
		}

		public override void UpdateUI()
		{
			UpdateData();
			if (_DataAwake == null)
			{
				Debug.LogError(string.Format("{0}히어로 각성 정보를 찾을수 없습니다.", _ID));
				return;
			}

			SetActiveState(_HeroInfo != null);
			UpdateRebirthState();
			if (_HeroInfo == null)
			{
				_SlotInfo.Init(_Data.Id, 0, 0, 0, 0);
			}
			else
			{
				// This hides the rebirth button after UpdateRebirthState may have shown it, so the
				// button stays visible only for heroes not yet owned.
				_Button_Rebirth.gameObject.SetActive(false);
				_SlotInfo.Init(_Data.Id, _HeroInfo.LV, _HeroInfo.Reincarnation, _HeroInfo.Awake,
					_HeroInfo.GetEnchantTotal());
				UpdateEnchantAlarm();
			}
		}

		void UpdateRebirthState()
		{
			if (_HeroInfo == null)
			{
				int itemcount = NetDataContainer.GetItemCount(_Data.ItemId);
				int totalItemCount = _Data.ItemCount;
				// Clamping keeps the bar at most full and the label at most the requirement: 12
				// items against 10 needed shows 10/10 and the button.
				itemcount = Mathf.Min(itemcount, totalItemCount);
				bool visible = (itemcount >= totalItemCount);
				_Button_Rebirth.gameObject.SetActive(visible);
				_Progress_Rebirth.value = (float)itemcount / (float)totalItemCount;
				_Label_Rebirth.text = string.Format("{0}/{1}", itemcount, totalItemCount);
			}
			else
			{
				// At awakening level 5 the bar is shown full with no count.
				if (_HeroInfo.Awake == 5)
				{
					_Progress_Rebirth.value = 1.0f;
					_Label_Rebirth.text = string.Empty;
					_Button_Rebirth.gameObject.SetActive(false);
				}
				else
				{
					int itemcount = NetDataContainer.GetItemCount(_DataAwake.ItemId);
					int totalItemCount = _DataAwake.ItemCount;
					itemcount = Mathf.Min(itemcount, totalItemCount);
					bool visible = (itemcount >= totalItemCount);
					_Button_Rebirth.gameObject.SetActive(visible);
					_Progress_Rebirth.value = (float)itemcount / (float)totalItemCount;
					_Label_Rebirth.text = string.Format("{0}/{1}", itemcount, totalItemCount);
				}
			}
		}

		void UpdateEnchantAlarm()
		{
			if (_HeroInfo == null)
			{
				return;
			}
			_SlotInfo.SetAlarm(HeroAlarmDictionary.HaveUpgrade(_HeroInfo.ID));
		}

		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, gameObject, OnEvent_Alarm_ItemChanged);
			UIContentsUpdater.Add(Contents_Hero.Event.Hero_Summon, gameObject, OnEvent_Book_HeroSummon);
		}

		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		public void OnEvent_Alarm_ItemChanged(params object[] args)
		{
			UpdateData();
			UpdateUI();
		}

		public void OnEvent_Book_HeroSummon(params object[] args)
		{
			HeroInfo info = args[0] as HeroInfo;
			// Every hero item receives the summon event; only the one whose hero matches
			// reinitialises, now finding owned hero info.
			if (info.ID == _Data.Id)
			{
				Init(_Index, _Dlg_Parent, info.ID);
			}
		}
		public void OnButton_Rebirth()
		{
			UIEventCallback.EventCall(UIEvent.HeroSummon, _Data.ItemId);
		}

		public void SetActiveState(bool a)
		{
			_ActiveState = a;
			// Unowned heroes are drawn at half alpha.
			Utililty.SetAlphaChild(_SlotInfo.gameObject, a ? 1.0f : 0.5f);
		}

		public void OnButton_Selected()
		{
			if (_ActiveState == false) 
			{
				UIScreen_Popup.Show<UIPopupDialog_ItemInfo> ("UIPopupDialog_ItemInfo", false, (UIPopupDialog_ItemInfo dlg) => 
				{
					dlg.InitItemInfo (_Data.ItemId, 0);
				});
			}
			else 
			{
				if (_HeroInfo == null)
					return;
				UIScreen_Popup.Show<UIPopupDialog_HeroInfo>("UIPopupDialog_HeroInfo", false, (UIPopupDialog_HeroInfo dlg) =>
				{
					dlg.InitDeckInfo(this, _HeroInfo,null);
				});
			}
		}

		public void OnButton_HeroInfo_Prev()
		{
			// No bounds check here; the index goes to the parent dialog as is.
			_Dlg_Parent.ShowHeroInfoByIndex(_Index - 1);
		}

		public void OnButton_HeroInfo_Next()
		{
			_Dlg_Parent.ShowHeroInfoByIndex(_Index + 1);
		}
	}
}
