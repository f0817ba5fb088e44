/*
 * Shows an item popup with its slot, description and the stages where the item drops. One init
 * path takes an id and grade with a count of zero; the other takes a serial number and looks up
 * the owned item for its id, grade and count. Both end in UpdateUI, which fills the slot and then
 * clears and respawns the drop rows. The static SelectedDeckInfo is read by every drop row spawned
 * here and by the rune item popup.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupItem/UIPopupDialog_ItemInfo")]
    public class UIPopupDialog_ItemInfo : UIPopupDialog
    {
        /// <summary>
        /// Set from outside this class; each drop row gets this deck, and a null deck leaves the
        /// row's entrance button disabled.
        /// </summary>
        public static NetCommon.DeckInfo SelectedDeckInfo;

        [SerializeField]
        private UIWidget_Slot_Item _Widget_Slot;
        [SerializeField]
        private UILabel _Label_Description;
        [SerializeField]
        private UIGrid _Grid_IndunList;
        [SerializeField]
        private GameObject _Prefab_GameObejct_IndunInfo;

        int _ItemID = 0;
        int _ItemGrade = 0;
        int _ItemCount = 0;
        long _ItemSN = 0;
        Data_Item _DataItem = null;
        NetCommon.ItemInfo _ItemInfo = null;

        public void InitItemInfo(int itemID, int itemGrade)
        {
            _ItemID = itemID;
            _ItemGrade = itemGrade;
            _DataItem = DataManager.GetItem<Data_Item>(new TwoKey(_ItemID, itemGrade));
            // No owned item backs this path, so the slot shows a count of zero; _ItemSN and
            // _ItemInfo keep whatever an earlier call set.
            _ItemCount = 0;
            UpdateUI();
        }

        public void InitItemInfo(long itemSN)
        {
            _ItemSN = itemSN;
            // The result is used without a null check, so the serial must belong to an item held
            // in NetDataContainer.
            _ItemInfo = NetCommon.NetDataContainer.GetItemInfo(_ItemSN);

            _ItemID = _ItemInfo.ID;
            _ItemGrade = _ItemInfo.Grade;
            _DataItem = DataManager.GetItem<Data_Item>(new TwoKey(_ItemID, _ItemInfo.Grade));
            _ItemCount = _ItemInfo.Count;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            // The description label may be unassigned; the slot and drop list are filled either
            // way.
            if (null != _Label_Description)
            {
                _Label_Description.text = DataManager.GetString(_DataItem.Desc);
            }

            _Widget_Slot.InitItemInfo(_DataItem, _ItemCount);

            // Old rows are removed before new ones are spawned, so repeated UpdateUI calls do not
            // add to the old rows.
            RemoveIndunInfo();
            CreateIndunInfo();
        }


        private void RemoveIndunInfo()
        {
            _Prefab_GameObejct_IndunInfo.transform.parent = transform;
            for (int i = 0, max = _Grid_IndunList.transform.childCount; i < max; i++)
            {
                Entity.Despawn(_Grid_IndunList.transform.GetChild(0));
            }
            _Grid_IndunList.transform.DetachChildren();
        }

        private void CreateIndunInfo()
        {
            _Prefab_GameObejct_IndunInfo.SetActive(true);

            // One row is spawned per pair of key and stage value, and each row's stage record is
            // found with TwoKey(key, stage).
            Dictionary<int,HashSet<int>> indunInfo = ItemDropDictionary.FindItemDropIndun(_ItemID);
            
            foreach(var item in indunInfo)
            {
                foreach(var stage in item.Value)
                {
                    var stageInfo = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(item.Key, stage));
                    GameObject obj = Entity.Spawn(_Prefab_GameObejct_IndunInfo.transform).gameObject;
                    obj.transform.parent = _Grid_IndunList.transform;
                    obj.transform.localScale = Vector3.one;
                    var widget = obj.GetComponent<UIWidget_ItemInfo_WayToGet>();
                    widget.InitInfo(this, SelectedDeckInfo, stageInfo);
                }
            }

            _Prefab_GameObejct_IndunInfo.SetActive(false);
                // Reposition lays out the newly parented rows in the grid.
                _Grid_IndunList.Reposition();
        }
    }
}
