/*
 * Shows a popup for a rune item: the item slot, one line per rune stat, an optional bonus stat
 * line, and a list of stages where the item drops. Either InitItemInfo overload stores the item id
 * and grade, looks up the item's table row and calls UpdateUI. UpdateUI fills the slot and stat
 * labels only when an owned item was given, and it rebuilds the drop list every time. Each drop
 * row is spawned from a template object and given the deck held in the static
 * UIPopupDialog_ItemInfo.SelectedDeckInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;
using NetCommon;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupItem/UIPopupDialog_AwakenRuneItemInfo")]
    public class UIPopupDialog_AwakenRuneItemInfo : UIPopupDialog
    {
        [SerializeField]
        private UIWidget_Slot_Item _Widget_Slot;
        [SerializeField]
        private UILabel _Label_StatInfo;
        [SerializeField]
        private UILabel _Label_BonusStatInfo;
        [SerializeField]
        private UIGrid _Grid_IndunList;
        [SerializeField]
        private GameObject _Prefab_GameObejct_IndunInfo;

        int _ItemID = 0;
        int _ItemGrade = 0;
        Data_Item _DataItem = null;
        ItemInfo _Info = null;

        public void InitItemInfo(int itemID, int itemGrade)
        {
            // Reset so that an earlier owned item's stats are not used; the slot widget is then
            // not refreshed either.
            _Info = null;
            _ItemID = itemID;
            _ItemGrade = itemGrade;
            _DataItem = DataManager.GetItem<Data_Item>(new TwoKey(_ItemID, itemGrade));
            UpdateUI();
        }

        /// <summary>
        /// Only this overload gives _Info a value, so the stat labels fill only when opened from a
        /// owned item; the id and grade overload leaves them as they were.
        /// </summary>
        public void InitItemInfo(ItemInfo info)
        {
            _Info = info;

            _ItemID = _Info.ID;
            _ItemGrade = _Info.Grade;
            _DataItem = DataManager.GetItem<Data_Item>(new TwoKey(_ItemID, _ItemGrade));
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if(_Info != null)
            {
                // The slot widget is filled from the owned item's serial number here; the id and
                // grade path never calls it.
                _Widget_Slot.InitItemInfo(_Info.SN);

                System.Text.StringBuilder strBuild = new System.Text.StringBuilder();
                
                for(int i = 0; i < _Info.RuneInfo.StatInfoList.Count; i++)
                {
                    // Stat types are converted to TooltipType by name, so Enum.Parse throws if a
                    // stat type has no TooltipType member with the same name. A stat with value
                    // 120 becomes its display name followed by " +120", one stat per line.
                    strBuild.Append(string.Format("{0} {1}{2}", Tooltip.GetStatName((ExcelData.TooltipType)System.Enum.Parse(typeof(ExcelData.TooltipType),_Info.RuneInfo.StatInfoList[i].StatType.ToString())) ,"+", _Info.RuneInfo.StatInfoList[i].StatValue));
                    strBuild.Append("\n");
                }
                _Label_StatInfo.text = strBuild.ToString();
                // Without an extra stat the bonus label is cleared.
                if (_Info.RuneInfo.ExtraStat != null)
                {
                    System.Text.StringBuilder strBuild2 = new System.Text.StringBuilder();
                    strBuild2.Append(string.Format("{0} {1}{2}", Tooltip.GetStatName((ExcelData.TooltipType)System.Enum.Parse(typeof(ExcelData.TooltipType), _Info.RuneInfo.ExtraStat.StatType.ToString())), "+", _Info.RuneInfo.ExtraStat.StatValue));
                    _Label_BonusStatInfo.text = strBuild2.ToString();
                }
                else
                {
                    _Label_BonusStatInfo.text = string.Empty;
                }

            }


            // Runs on both init paths, so the drop list is rebuilt even when _Info is null.
            CreateIndunInfo();
        }


        private void RemoveIndunInfo()
        {
            // The template is first moved out from under the grid so the loop below never despawns
            // it.
            _Prefab_GameObejct_IndunInfo.transform.parent = transform;
            // The count is read once and child 0 is taken on each pass, so the loop runs once per
            // original child; DetachChildren then unparents anything still left under the grid.
            for (int i = 0, max = _Grid_IndunList.transform.childCount; i < max; i++)
            {
                Entity.Despawn(_Grid_IndunList.transform.GetChild(0));
            }
            _Grid_IndunList.transform.DetachChildren();
        }

        private void CreateIndunInfo()
        {
            RemoveIndunInfo();

            // The template is active only while copies are spawned from it and is switched off
            // afterwards, so it never shows as a row.
            _Prefab_GameObejct_IndunInfo.SetActive(true);

            // Each key gives the first half of a stage key and each value in its set the second
            // half; one row is spawned per pair, so {3: {1, 2}, 5: {4}} gives three rows.
            Dictionary<int, HashSet<int>> indunInfo = ItemDropDictionary.FindItemDropIndun(_ItemID);

            foreach (var item in indunInfo)
            {
                foreach (var stage in item.Value)
                {
                    var stageInfo = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(item.Key, stage));
                    GameObject obj = Entity.Spawn(_Prefab_GameObejct_IndunInfo.transform).gameObject;
                    obj.transform.parent = _Grid_IndunList.transform;
                    obj.transform.localScale = Vector3.one;
                    var widget = obj.GetComponent<UIWidget_ItemInfo_WayToGet>();
                    // The deck comes from the static field on UIPopupDialog_ItemInfo, which both
                    // item popups share; a null deck leaves the row's entrance button disabled.
                    widget.InitInfo(this, UIPopupDialog_ItemInfo.SelectedDeckInfo, stageInfo);
                }
            }

            _Prefab_GameObejct_IndunInfo.SetActive(false);
            _Grid_IndunList.Reposition();
        }
    }
}
