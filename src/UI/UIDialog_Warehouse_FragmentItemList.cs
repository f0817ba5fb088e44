/*
 * Lists the player's owned hero and tactic fragments in a recycled scroll view, keeps one row
 * selected, and opens an info or sell popup for it. MakeItemList filters the shared network item
 * list into _ItemInfoList, and the scroll view's row callback reads that list by index, so the
 * list must be rebuilt before the view is re-initialised. _CurrentItem holds the selected row
 * widget; UpdateUI defaults it to the first row and switches between the list and empty groups. A
 * sell event redraws a single row, or rebuilds everything when a stack drops to zero and clears
 * the selection if it was that stack.
 */
using System;
using System.Collections.Generic;
using NetCommon;
using UnityEngine;
using ExcelData;
using System.Linq;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Lobby_Warehouse/UIDialog_Warehouse_FragmentItemList")]
    public class UIDialog_Warehouse_FragmentItemList : UIDialogBase
    {
        [SerializeField]
        private GameObject _Group_ItemList;
        [SerializeField]
        private GameObject _Group_Empty;

        [SerializeField]
        private UIDraggablePanel2 _ScrollView;
        [SerializeField]
        private UILabel _Label_SelecteItem_Name;
        [SerializeField]
        private UIWidget_Slot_Item _SelectedItem_ItemSlot;
        [SerializeField]
        private UILabel _SelectedItem_ExceedCount;

        [SerializeField]
        private GameObject _Prefab_Widget_BagItemList;

        [SerializeField]
        private UIButton _Button_Sell;

        [SerializeField]
        private UIButton _Button_Info;

        /// <summary>
        /// Selected row widget; null when nothing is selected or after its stack was sold out, and
        /// it shows whatever item the scroll view has bound to that row.
        /// </summary>
        private UIWidget_Warehouse_ListItem _CurrentItem;
        /// <summary>
        /// Owned fragments with Count above zero in the shared list's order; indexes match scroll
        /// row indexes.
        /// </summary>
        private List<ItemInfo> _ItemInfoList = new List<ItemInfo>();

        #region Init

        protected override void OnStartUI()
        {
            // This dialog never shows the exceed-count label.
            _SelectedItem_ExceedCount.gameObject.SetActive(false);
        }

        
        public void InitInfo()
        {
            // CreateItemList must come first because UpdateUI selects row 0 of the scroll view,
            // which Init creates.
            CreateItemList();
            UpdateUI();
        }

        private void CreateItemList()
        {
            MakeItemList();
            // The row template is switched on only around Init and hidden straight after, keeping
            // the template itself out of the list.
            _Prefab_Widget_BagItemList.SetActive(true);
            _ScrollView.Init(_ItemInfoList.Count, UpdateUIListItemCallback);
            _Prefab_Widget_BagItemList.SetActive(false);
            _ScrollView.ResetPosition();
        }

        private void MakeItemList()
        {
            // Stacks with Count zero or less are dropped; the rest are looked up in the item table
            // by (ID, Grade) and kept by type.
            List<ItemInfo> listItem = NetDataContainer.Item_InfoList.InfoList;
            _ItemInfoList.Clear();
            for (int i = 0; i < listItem.Count; ++i)
            {
                if (listItem[i].Count <= 0)
                {
                    continue;
                }
                var tableItem = DataManager.GetItem<Data_Item>(new TwoKey(listItem[i].ID, listItem[i].Grade));
                // Hero fragments are listed together with tactic fragments.
                if (tableItem.Type == ItemType.HeroFragment || tableItem.Type == ItemType.TacticFragment)
                {
                    _ItemInfoList.Add(listItem[i]);
                }
            }
        }

        private int GetItemIndex(int id)
        {
            // Returns the first row with this ID or -1 if none; matching by ID means several
            // stacks sharing an ID resolve to the first one.
            return _ItemInfoList.FindIndex(item => item.ID == id);
        }


        private void UpdateUIListItemCallback(UIListItem item, int index)
        {
            // The scroll view calls this per visible row, with index pointing into _ItemInfoList.
            UIWidget_Warehouse_ListItem widget = item.Target.GetComponent<UIWidget_Warehouse_ListItem>();
            widget.InitItemInfo(this, _ItemInfoList[index]);
        }
       

        #endregion Init


        #region UpdateUI

        public override void UpdateUI()
        {
            // The selection is settled before buttons and groups are toggled so the slot matches
            // it.
            UpdateSelectedItem();

            // An empty list disables both buttons and shows the empty group in place of the list.
            Utililty.SetButtonEnable(_ItemInfoList.Count > 0, _Button_Sell);
            Utililty.SetButtonEnable(_ItemInfoList.Count > 0, _Button_Info);
            _Group_ItemList.SetActive(_ItemInfoList.Count > 0);
            _Group_Empty.SetActive(_ItemInfoList.Count == 0);
        }

        private void UpdateSelectedItem()
        {
            // With no selection, row 0's widget is chosen; if row 0 or its target is null, nothing
            // is selected and the slot is cleared with InitEmpty.
            UIListItem first = _ScrollView.FindItem(0);
            if (((null == _CurrentItem) && (null != first)) && (null != first.Target))
            {
                _CurrentItem = first.Target.GetComponent<UIWidget_Warehouse_ListItem>();
            }
            if (null != _CurrentItem)
            {
                _CurrentItem.SetSelected(true);
                _SelectedItem_ItemSlot.InitItemInfo(_CurrentItem.ItemInfo.SN);
            }
            else
            {
                _SelectedItem_ItemSlot.InitEmpty();
            }
        }

        #endregion UpdateUI

        #region Event

        public void OnButtonDetailInfo()
        {
            // The popup needs _CurrentItem, so with no selection the press is ignored.
            if (null == _CurrentItem)
            {
                return;
            }
            UIScreen_Popup.Show<UIPopupDialog_ItemInfo>("UIPopupDialog_ItemInfo", false,
                dlg => { dlg.InitItemInfo(_CurrentItem.ItemInfo.ID, _CurrentItem.ItemInfo.Grade); }
                );
        }

        public void OnButtonSell()
        {
            if (null == _CurrentItem)
            {
                return;
            }
            // The sell popup works on the owned stack by SN, while the info popup only needs ID
            // and Grade.
            UIScreen_Popup.Show<UIPopupDialog_ItemSell>("UIPopupDialog_ItemSell", false,
                dlg => { dlg.InitItemInfo(_CurrentItem.ItemInfo.SN); }
                );
        }



        public void OnItemSelect(UIWidget_Warehouse_ListItem item)
        {
            if (null == item)
            {
                return;
            }
            // Unhighlight the old row before highlighting the new one so a single row stays
            // selected.
            if (null != _CurrentItem)
            {
                _CurrentItem.SetSelected(false);
            }
            _CurrentItem = item;
            _CurrentItem.SetSelected(true);

            UpdateUI();
        }
        #endregion Event

        #region ContentsUpdate
        protected override void OnAddContentsUpdater()
        {
            // Keyed on this gameObject so OnRemoveContentsUpdater removes it with one call.
            UIContentsUpdater.Add(Contents_Bag.Event.ItemSell, this.gameObject, OnEvent_Bag_ItemSell);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_Bag_ItemSell(params object[] args)
        {
            // args[0] is the sold ItemInfo with its Count after the sale.
            ItemInfo info = (ItemInfo)args[0];
            // When the stack reaches zero the list is rebuilt; a selection on that SN is cleared
            // first so UpdateUI falls back to row 0. Example: selling the last copy of the
            // selected fragment selects the new first row, or shows the empty group if it was the
            // only one.
            if (info.Count == 0)
            {
                if (null != _CurrentItem && _CurrentItem.ItemInfo.SN == info.SN)
                {
                    _CurrentItem = null;
                }
                CreateItemList();
                UpdateUI();
            }
            else
            {
                // Otherwise the list keeps its rows and only the sold item's row is redrawn with
                // its new count.
                _ScrollView.UpdateItemContents(GetItemIndex(info.ID));
            }
        }
        #endregion ContentsUpdate
    }
}
