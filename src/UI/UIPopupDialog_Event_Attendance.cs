/*
 * Shows the monthly attendance reward list at most once per day, after checking attendance
 * progress, tutorial step and the last day the popup opened. InitInfo decides whether to show and
 * records today. UpdateUI and CreateList then fill the remaining-days label and build one slot per
 * rewarding day in this month's data.
 */
using UnityEngine;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupEvent/UIPopupDialog_Event_Attendance")]
    public class UIPopupDialog_Event_Attendance : UIPopupDialog
    {
        [SerializeField] private UILabel _Label_RemainDay;

        [SerializeField] private GameObject _Slot_Item;
        [SerializeField] private UITable _Table;

        private ExcelData.Data_EventAttendance _Data;
        private System.DateTime _DateTime;

        public void InitInfo()
        {
            _DateTime = Utililty.GetCurrentServiceTime();
            _Data = ExcelData.DataManager.Data_EventAttendance.Find(_DateTime.Month);

            // Closes when attendance already exceeds the month's day count.
            if ( NetCommon.NetDataContainer.UserInfo.EventInfo.AttendanceCount > _Data.DayCount )
            {
                Hide();
                return;
            }

            if (NetCommon.NetDataContainer.UserInfo.TutorialStep < 15 )
            {
                Hide();
                return;
            }

            // Only the day of the month is stored, with -1 meaning never shown. The value is
            // written before the list is built, so the popup opens once per day number.
            int day = PlayerPrefs.GetInt("UIPopupDialog_Event_Attendance.RecentDay" , -1);
            if ( day == _DateTime.Day)
            {

                Hide();
                return;
            }

            PlayerPrefs.SetInt("UIPopupDialog_Event_Attendance.RecentDay", _DateTime.Day);

            UpdateUI();
        }

        public override void UpdateUI()
        {
            // Counts the days left after today: day 12 of a 30-day month gives 18.
            int DayCount = System.DateTime.DaysInMonth(_DateTime.Year , _DateTime.Month);
            int RemainDay = DayCount - _DateTime.Day;
            _Label_RemainDay.text = string.Format(ExcelData.DataManager.GetString("IDS_EVENT_title_03") , RemainDay);

            CreateList();
        }

        private void CreateList()
        {
            RemoveAll();

            _Slot_Item.gameObject.SetActive(true);

            for ( int i=0; i < _Data.DayCount; ++i )
            {
                // Days whose value is zero or below get no slot. Each slot that is built receives
                // its index i into the month data.
                if (_Data.Day[i] <= 0)
                    continue;

                var go = Entity.Spawn(_Slot_Item.transform).gameObject;
                var pref = go.GetComponent<UIWidget_Attendance_ItemInfo>();
                pref.transform.parent = _Table.transform;
                pref.transform.localScale = Vector3.one;
                pref.transform.localPosition = Vector3.zero;

                pref.InitSlot(i , _Data);
            }
            _Slot_Item.gameObject.SetActive(false);
            _Table.Reposition();
        }

        private void RemoveAll()
        {
            var count = _Table.transform.childCount;
            for (int i = 0; i < count; ++i)
            {
                Entity.Despawn(_Table.transform.GetChild(0));
            }
            _Table.transform.DetachChildren();
        }
    }
}
