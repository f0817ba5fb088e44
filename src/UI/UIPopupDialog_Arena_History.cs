/*
 * A popup that lists the player's arena battle history. InitInfo stores the deck and raises the
 * history event. When the Arena_History content event arrives, the history is loaded from
 * NetDataContainer, and UpdateUI writes the entry count into a localized title and rebuilds every
 * slot from scratch.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace UI
{
    [UIDialogPath(Utility.DialogResType.Resources, "Dialog/Dlg_PopupArena/UIPopupDialog_Arena_History")]
    public class UIPopupDialog_Arena_History : UIPopupDialog
    {
        [SerializeField] private GameObject _Widget_Slot;
        [SerializeField] private UIGrid _Grid_SlotList;
        [SerializeField] private UIButton _Button_Close;

        [SerializeField] private UILabel _Label_HistoryCount;


        private S2C_Arena_History _Info;
        private Data_StageInfo_Arena _Data;
        private NetCommon.DeckInfo _DeckInfo;

        public void InitInfo(NetCommon.DeckInfo DeckInfo)
        {
            this._DeckInfo = DeckInfo;
            UIEventCallback.EventCall(UIEvent.Arena_HistoryDialogShow);
        }

        public override void UpdateUI()
        {
            // Needs _Info loaded by OnEvent_Arena_History first. The IDS_ARENAPOPUP4_title_2
            // string takes the entry count as its first format argument.
            this._Label_HistoryCount.text = string.Format(DataManager.GetString("IDS_ARENAPOPUP4_title_2"), this._Info.InfoList.Count);

            this.CreateList();
        }

        protected override void OnAddContentsUpdater()
        {
            base.OnAddContentsUpdater();
            UIContentsUpdater.Add(Contents_Arena.Event.Arena_History, this.gameObject, OnEvent_Arena_History);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(this.gameObject);
        }

        private void OnEvent_Arena_History(params object[] args)
        {
            this._Info = NetDataContainer.GetData<S2C_Arena_History>(NetCommon.PacketType.Arena_History);
            this._Data = DataManager.GetStageInfo<Data_StageInfo_Arena>(new TwoKey(10000, 1));

            this.UpdateUI();
        }

        private void CreateList()
        {
            // Unlike the rival popup, this one despawns all slots on every update and spawns one
            // per entry, each set up with the deck and its history entry.
            this.RemoveAll();

            for (int i = 0; i < this._Info.InfoList.Count; i++)
            {
                // The template is switched on around each spawn and off afterwards, so only the
                // clones stay active.
                this._Widget_Slot.SetActive(true);

                var ob = Entity.Spawn(this._Widget_Slot.transform).gameObject;
                ob.transform.parent = this._Grid_SlotList.transform;
                ob.transform.localScale = Vector3.one;

                ob.GetComponent<UIWidget_Slot_Arena_HistoryInfo>().InitSlot(this._DeckInfo, this._Info.InfoList[i]);

                this._Widget_Slot.SetActive(false);
            }

            this._Grid_SlotList.Reposition();
        }

        private void RemoveAll()
        {
            // The child count is read once and child 0 is despawned that many times.
            // DetachChildren then unparents anything still under the grid, so the rebuild starts
            // from an empty grid.
            int count = this._Grid_SlotList.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Entity.Despawn(this._Grid_SlotList.transform.GetChild(0));
            }

            this._Grid_SlotList.transform.DetachChildren();
        }
    }
}
