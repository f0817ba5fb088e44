/*
 * Handles three popups tied to events. The first is a daily login reward, shown once for each
 * reward row. The second is a one-time prompt asking for a store review, and the third is a review
 * reward notice. Each InitInfo hides its dialog at the first failed condition or calls UpdateUI to
 * fill it. All three fill their count label from the same ReviewEvent_Reward price entry. The
 * login popup keeps the service time and the matched event row, and UpdateUI relies on that row
 * being set.
 */
using UnityEngine;
using System.Collections;
using System;
using ExcelData;
using NetCommon;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupEvent/UIPopupDialog_Event_LoginReward")]    
	public class UIPopupDialog_Event_LoginReward : UIPopupDialog
    {
        [SerializeField]
        UILabel _Label_Count;
        [SerializeField]
        UIWidget_Slot_PackageItem   _ItemSlot;

        ExcelData.Data_EventLogin _Data = null;

        DateTime _DateTime;
        
        public void InitInfo()
        {
            // The gates are checked in order, and any failure hides the dialog without touching
            // the UI. UpdateUI therefore runs only when a matching, unclaimed event row exists.
            if(NetDataContainer.UserInfo.TutorialStep < 15) 
            {
                Hide();
                return;
            }
               
            _DateTime = Utililty.GetCurrentServiceTime();
            _Data = GetCurrentData();
            if (_Data == null)
            {
                Hide();
                return;
            }

            // An event row whose Id is already in DailyLoginRewardList has been claimed, so the
            // popup does not show again for that row.
            int idx = NetDataContainer.UserInfo.EventInfo.DailyLoginRewardList.FindIndex(x=>x == _Data.Id);
            if (idx != -1)
            {
                Hide();
                return;
            }

            // The login event is raised before the UI is filled, and only on the path where the
            // reward is still unclaimed.
            UIEventCallback.EventCall(UIEvent.Event_Login);

            UpdateUI();
        }

        Data_EventLogin GetCurrentData()
        {
            // Returns the first row, in the dictionary enumerator's order, whose IsRange accepts
            // _DateTime. It returns null when no row matches, which InitInfo treats as no active
            // event.
            System.Collections.IDictionaryEnumerator etr = ExcelData.DataManager.Data_EventLogin.GetEnumerator();

            while (etr.MoveNext())
            {
                Data_EventLogin data = etr.Value as Data_EventLogin;
                if (data.IsRange(_DateTime))
                {
                    return data;
                }
            }

            return null;
        }

        public override void UpdateUI()
        {
            // InitInfo must set _Data before this runs. The count label comes from the review
            // reward price entry, not from a field of the login row.
            _Label_Count.text = ExcelData.DataManager.Data_Config_Price.Find(ExcelData.PriceConfig.ReviewEvent_Reward).Price;
            _ItemSlot.InitItemInfo(_Data.PackageItemID);
        }

        public void OnButton_Ok()
        {
            Hide();
        }
    }

	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupEvent/UIPopupDialog_Event_ReviewConfirm")]
	public class UIPopupDialog_Event_ReviewConfirm : UIPopupDialog
	{
		[SerializeField]
		UILabel _Label_Count;

		public void InitInfo()
		{
			// 링크 오픈했으면 종료
			if (NetCommon.NetDataContainer.UserInfo.EventInfo.Review)
			{
				Hide();
				return;
			}
			// 튜토리얼이 진행중이면 팝업처리 종료
			if (NetCommon.NetDataContainer.UserInfo.TutorialStep != 15)
			{
				Hide();
				return;
			}
			// 소환사 레벨이 설정 레벨 미만이면 종료
			int summonLv = ExcelData.DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);
			// int.Parse throws if the configured value is not a whole number.
			int summonLvLimit = int.Parse(ExcelData.DataManager.Data_Config_GameSetting.Find(ExcelData.GameSetting.Event_ReviewSummonerLevel).Value);
			if (summonLv < summonLvLimit)
			{
				Hide();
				return;
			}
			// 한번도 팝업을 안봤으면 팝업 보여줌
			int shownFlag = UnityEngine.PlayerPrefs.GetInt("UIPopupDialog_Event_ReviewConfirm.Show", -1);
			if (shownFlag != -1)
			{
				Hide();
				return;
			}
			UnityEngine.PlayerPrefs.SetInt("UIPopupDialog_Event_ReviewConfirm.Show", 1);
			UpdateUI();
		}

		public override void UpdateUI()
		{
			_Label_Count.text = ExcelData.DataManager.Data_Config_Price.Find(ExcelData.PriceConfig.ReviewEvent_Reward).Price;
		}

		public void OnButton_Ok()
		{
			// The dialog hides before Event_Review is raised, so handlers of that event run after
			// this prompt has closed.
			UnityEngine.Application.OpenURL("market://details?id=com.example.game");
			Hide();
			UIEventCallback.EventCall(UIEvent.Event_Review);
		}
	}

	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupEvent/UIPopupDialog_Event_ReviewReward")]
	public class UIPopupDialog_Event_ReviewReward : UIPopupDialog
	{
        [SerializeField]
        UILabel _Label_Count;

        public void InitInfo()
        {
            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Label_Count.text = ExcelData.DataManager.Data_Config_Price.Find(ExcelData.PriceConfig.ReviewEvent_Reward).Price;
        }

        public void OnButton_Ok()
        {
            Hide();
        }
    }
}
