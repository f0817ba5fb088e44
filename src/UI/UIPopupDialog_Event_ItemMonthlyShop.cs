/*
 * Shows this month's event sale items at most once per day, while the player still has purchases
 * left and has reached tutorial step 15. InitInfo checks these conditions and records the day.
 * UpdateUI rebuilds the list of items whose range contains the stored date and closes the dialog
 * when none remain. A subscription to the monthly-item purchase event reruns UpdateUI after each
 * purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using ExcelData;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupEvent/UIPopupDialog_Event_ItemMonthlyShop")]
    public class UIPopupDialog_Event_ItemMonthlyShop : UIPopupDialog
    {
        [SerializeField] private UILabel _Label_RemainCount;

        [SerializeField] private GameObject _Slot_Item;
        [SerializeField] private UIGrid _Table;

        private System.DateTime _DateTime;

        public void InitInfo()
        {
            // The slot template is moved under the dialog, so RemoveAll, which despawns every
            // table child, never removes it.
            _Slot_Item.transform.parent = transform;

            _DateTime = Utililty.GetCurrentServiceTime();
            var MaxBuyCount = int.Parse(ExcelData.DataManager.Data_Config_GameSetting.Find(GameSetting.Event_SaleItemMaxBuyCount).Value);
            if(NetCommon.NetDataContainer.UserInfo.EventInfo.ItemSaleRemainCount <= 0)
            {
                Hide();
                return;
            }

            if (NetCommon.NetDataContainer.UserInfo.TutorialStep < 15)
            {
                Hide();
                return;
            }

            // The stored value is the day of the month, or -1 when never shown. Recording the day
            // before UpdateUI means any later call on the same day closes at once.
            int day = PlayerPrefs.GetInt("UIPopupDialog_Event_ItemMonthlyShop.RecentDay", -1);
            if (day == _DateTime.Day)
            {
                Hide();
                return;
            }

            PlayerPrefs.SetInt("UIPopupDialog_Event_ItemMonthlyShop.RecentDay", _DateTime.Day);

            UpdateUI();
        }
       
        public override void UpdateUI()
        {         
            // The remaining count is read live from user info, so a refresh after a purchase shows
            // the new value.
            _Label_RemainCount.text = string.Format(ExcelData.DataManager.GetString("IDS_EVENT_title_11") , NetCommon.NetDataContainer.UserInfo.EventInfo.ItemSaleRemainCount);

            CreateList();

            // 장비가 남은게 없으면
            if (_Table.transform.childCount == 0)
                Hide();
        }

        private void CreateList()
        {
            RemoveAll();

            _Slot_Item.gameObject.SetActive(true);

            var enumerator = ExcelData.DataManager.Data_EventItemMonthyShop.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // _DateTime is the time captured in InitInfo, so refreshes triggered by purchase
                // events still filter by that moment.
                var shopInfo = enumerator.Value as ExcelData.Data_EventItemMonthyShop;

                // MD에서 기한 적음
                if (shopInfo.IsRange(_DateTime) == false)
                    continue;

                var go = Entity.Spawn(_Slot_Item.transform).gameObject;
                var pref = go.GetComponent<UIWidget_MonthlyShop_ItemInfo>();
                pref.transform.parent = _Table.transform;
                pref.transform.localScale = Vector3.one;
                pref.transform.localPosition = Vector3.zero;

                pref.InitSlot(shopInfo);
            }
            _Slot_Item.gameObject.SetActive(false);
            // The table's children are only the spawned slots, and UpdateUI counts them to decide
            // whether to close.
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

        protected override void OnAddContentsUpdater()
        {
            // Registration is keyed by this gameObject, which is also how OnRemoveContentsUpdater
            // drops it.
            UIContentsUpdater.Add(Contents_Shop.Event.Shop_BuyMonthlyItem, gameObject , OnEvent_Shop_BuyMonthlyItem);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_Shop_BuyMonthlyItem( params object[] args)
        {
            UpdateUI();
        }
    }
}
