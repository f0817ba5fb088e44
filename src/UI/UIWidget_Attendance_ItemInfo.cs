/*
 * Shows one day's slot in an attendance event grid. InitSlot looks up the shop package for the
 * given zero-based day in the event row. UpdateUI then fills the day label, the reward amount and
 * the item slot, and picks backgrounds by comparing the day with the player's attendance count.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
    public class UIWidget_Attendance_ItemInfo : UIWidgetBase
    {
        [SerializeField]
        UIWidget_Slot_PackageItem _Slot_Item;
       
        [SerializeField]
        UILabel _Label_Day;
        [SerializeField]
        UILabel _Label_Count;

        [SerializeField]
        UISprite _Sprite_BG;        
        [SerializeField]
        UISprite _Sprite_BG_Sepcial;
        [SerializeField]
        UISprite _Sprite_BG_Selected;
        [SerializeField]
        UISprite _Sprite_SoldOut;


        ExcelData.Data_EventAttendance _Data;
        ExcelData.Data_ShopPackageItem _DataItem;

        int _Day;

        int _Attendance = 0;

        public void InitSlot(int day, ExcelData.Data_EventAttendance data)
        {
            _Day = day;
            _Data = data;

            // _Data.Day is indexed by the zero-based day and holds a shop package ID. When the
            // package is not found, the error is logged and UpdateUI is skipped, leaving _DataItem
            // null.
            _DataItem = ExcelData.DataManager.Data_ShopPackageItem.Find(_Data.Day[day]);
            if (_DataItem == null)
            {
                Debug.LogError(string.Format("상점패키지 아이템 아이디 에러 {0}", _Data.Day[day]));
                return;
            }

            _Attendance = NetDataContainer.UserInfo.EventInfo.AttendanceCount;

            
            UpdateUI();
        }

        public override void UpdateUI()
        {                      
            // Days are zero-based in code and shown starting from 1, so day 0 reads as day 1.
            _Label_Day.text = string.Format(ExcelData.DataManager.GetString("IDS_EVENT_title_04"), _Day + 1);

            // The amount comes from the first positive field in this order: coin, ruby, HP,
            // advanced hammer, normal hammer, then the first item count. If none is positive, the
            // label keeps its previous text.
            if (_DataItem.Coin_Recharge > 0)
            {
                _Label_Count.text = _DataItem.Coin_Recharge.ToString("N0");
            }
            else if (_DataItem.Ruby_Recharge > 0)
            {
                _Label_Count.text = _DataItem.Ruby_Recharge.ToString("N0");
            }
            else if (_DataItem.Hp_Recharge > 0)
            {
                _Label_Count.text = _DataItem.Hp_Recharge.ToString("N0");
            }
            else if (_DataItem.AdvancedHammer_Recharge > 0)
            {
                _Label_Count.text = _DataItem.AdvancedHammer_Recharge.ToString("N0");
            }
            else if (_DataItem.NormalHammer_Recharge > 0)
            {
                _Label_Count.text = _DataItem.NormalHammer_Recharge.ToString("N0");
            }
            else if (_DataItem.ItemCount > 0)
            {
                _Label_Count.text = _DataItem.Count[0].ToString("N0");
            }


            _Slot_Item.InitItemInfo(_DataItem.Id);

            
            // Days at or beyond AttendanceCount are not yet claimed. For example, with a count of
            // 3, days 0 to 2 show the claimed sprites, while day 3 onward shows the plain or
            // UIPoint-highlighted background.
            if (NetDataContainer.UserInfo.EventInfo.AttendanceCount <= _Day)
            {
                _Sprite_SoldOut.gameObject.SetActive(false);
                _Sprite_BG_Sepcial.gameObject.SetActive(false);
                _Sprite_BG.gameObject.SetActive(!_Data.UIPoint[_Day]);
                _Sprite_BG_Selected.gameObject.SetActive(_Data.UIPoint[_Day]);
            }
            else
            {
                _Sprite_SoldOut.gameObject.SetActive(true);
                _Sprite_BG_Sepcial.gameObject.SetActive(true);
                _Sprite_BG.gameObject.SetActive(false);
                _Sprite_BG_Selected.gameObject.SetActive(false);
            }


        }


    }
}
