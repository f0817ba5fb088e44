/*
 * Shows the normal shop's item list, a countdown to the next shop refresh and the ruby cost of a
 * manual refresh. InitInfo reads the user's shop state and the table rows, marks the list dirty,
 * redraws through UpdateUI and restarts a once-per-second timer. UpdateUI rebuilds the slots
 * through CreateList and picks the refresh price from a comma-separated price list. Buy and
 * refresh events registered with UIContentsUpdater rerun InitInfo, so after each one the whole
 * list is rebuilt from fresh user data.
 */
using UnityEngine;
using NetCommon;
using InGame;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Lobby_Shop/UIDialog_Shop_Item")]
    public class UIDialog_Shop_Item : UIDialogBase
    {
        [SerializeField] private UILabel _Label_ShopCloseTime;
        [SerializeField] private UILabel _Label_RefreshPrice;

        [SerializeField] private GameObject _Slot_Item;
        [SerializeField] private UITable    _Table;

        /// <summary>
        /// Gate for CreateList; InitInfo sets it just before calling UpdateUI so that the slots get
        /// rebuilt.
        /// </summary>
        private bool                        dirtyFlag;

        NetCommon.ShopItemInfo              _Info;
        ExcelData.Data_ShopItemList         _Data;
        ExcelData.Data_ShopInfo             _DataShop;
        int                                 _RefreshPrice;

        public void InitInfo()
        {
            // Starts guide 4002 when its condition allows; in the item slot widget, slot 11
            // answers this guide's events.
            if (QuestConditionDictionary.CanStartGuideQuest(4002))
            {
                UIEventCallback.EventCall(UIEvent.Guide_StartGuide,4002);   
            }

            _Info = NetCommon.NetDataContainer.UserInfo.Shop_NormalShopItemList;
            
            // 튜토리얼에서는 1000 번 고정으로 가져간다.
            if( NetCommon.NetDataContainer.UserInfo.Achievement_ShopBuyCount == 0 )
            {
                _Data = ExcelData.DataManager.Data_ShopItemList.Find(1000);
            }
            else
            {
                _Data = ExcelData.DataManager.Data_ShopItemList.Find(_Info.ShopItemListID);
            }
            
            _DataShop   = ExcelData.DataManager.Data_ShopInfo.Find(1);   // shop_info 일반상점 고정이라서 1로 가져간다
            
            dirtyFlag = true;
            UpdateUI();

            // Cancels any running timer first, so repeated InitInfo calls from buy or refresh
            // events leave one one-second countdown instead of several stacked ones.
            CancelInvoke("RemainTimeCheck");
            InvokeRepeating("RemainTimeCheck", 0f, 1f);
        }

        override public void UpdateUI()
        {
            CreateList();

            // The refresh count indexes the comma-separated price list and is clamped to its last
            // entry. With "10,20,50", counts 0, 1 and 2 give 10, 20 and 50, and any higher count
            // stays at 50.
            int refreshIndex    = Mathf.Min(NetCommon.NetDataContainer.UserInfo.ShopRefreshCount, _DataShop.RefreshPrice.Split(',').Length - 1);
            _RefreshPrice       = int.Parse(_DataShop.RefreshPrice.Split(',')[refreshIndex]);
            _Label_RefreshPrice.text    = _RefreshPrice.ToString();
        }

        private void RemainTimeCheck()
        {
            // Seconds left until the next normal shop refresh, measured from the current UTC time
            // converted with the table's GMT setting.
            long sec = Utililty.GetNextNormalShopRefreshTime() - UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, ExcelData.DataManager.GMT);
            // Once the refresh time has passed, the label is cleared and the timer stops; at
            // exactly zero the countdown still shows all zeros.
            if (0 > sec)
            {
                _Label_ShopCloseTime.text = string.Empty;
                CancelInvoke("RemainTimeCheck");
            }
            else
            {
                // For example, 3725 seconds formats as 01:02:05 before it is inserted into the
                // localized text.
                System.TimeSpan sp              = System.TimeSpan.FromSeconds((double)sec);
                _Label_ShopCloseTime.text = string.Format(ExcelData.DataManager.GetString("IDS_CAMPPOPUP6_title_3"), sp.ToString());
            }
        }

        private void CreateList()
        {
            if (false == dirtyFlag)
            {
                return;
            }

            RemoveAll();
            // The template is enabled only while it is cloned, so the spawned copies start active.
            // It is then hidden again so it never shows as a slot itself.
            _Slot_Item.gameObject.SetActive(true);

            for (int i = 0; i < _Data.ItemCount; ++i)
            {
                GameObject go                           = Entity.Spawn(_Slot_Item.transform).gameObject;
                UIWidget_Shop_Item_Slot ct              = go.GetComponent<UIWidget_Shop_Item_Slot>();
                ct.transform.parent                     = _Table.transform;
                ct.transform.localScale                 = Vector3.one;
                ct.transform.localPosition              = Vector3.zero;
                // Each slot gets its index i and uses it to read its price, item and sold-out
                // state from the shared row and shop info.
                ct.InitInfo(_Info, _Data, i);
            }

            _Slot_Item.gameObject.SetActive(false);
            // Lays out the new children once all of them have been added.
            _Table.Reposition();
        }

        private void RemoveAll()
        {
            // Moves the template out of the table first, so it is not among the children despawned
            // below. The count is read once before the loop.
            _Slot_Item.transform.parent = transform;
            for (int i = 0, imax = _Table.transform.childCount; i < imax; ++i)
            {
                Entity.Despawn(_Table.transform.GetChild(0));
            }
            _Table.transform.DetachChildren();
        }

        public void OnButton_Refresh()
        {
            // Compares against the refresh price computed in UpdateUI. If the user is short of
            // ruby, a talk bubble points at the price label and no popup opens.
            if (_RefreshPrice > NetCommon.NetDataContainer.UserInfo.Ruby)
            {
                PlayTalk(Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _Label_RefreshPrice.transform);
                return;
            }

            UIScreen_Popup.Show<UIPopupDialog_Shop_Refresh>("UIPopupDialog_Shop_Refresh", false, delegate(UIPopupDialog_Shop_Refresh dlg) { dlg.InitInfo(); });
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Shop.Event.Shop_RefreshGoodsList, gameObject, OnEvent_Shop_RefreshGoodsList);
            UIContentsUpdater.Add(Contents_Shop.Event.Shop_BuyGoods, gameObject, OnEvent_Shop_BuyGoods);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_Shop_RefreshGoodsList(params object[] args)
        {
            InitInfo();
        }


        public void OnEvent_Shop_BuyGoods(params object[] args)
        {
            InitInfo();
        }

        
    }
}
