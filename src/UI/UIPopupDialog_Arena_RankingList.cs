/*
 * A popup that lists the arena ranking. InitInfo only raises the ranking event; the list is loaded
 * when the Arena_RankingList content event arrives. Each update despawns all slots and spawns one
 * per ranking entry.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace UI
{
    [UIDialogPath(Utility.DialogResType.Resources, "Dialog/Dlg_PopupArena/UIPopupDialog_Arena_RankingList")]
    public class UIPopupDialog_Arena_RankingList : UIPopupDialog
    {
        [SerializeField] private GameObject _Widget_Slot;
        [SerializeField] private UIGrid _Grid_SlotList;
        [SerializeField] private UIButton _Button_Close;

        private S2C_Arena_RankingList _Info;
        private Data_StageInfo_Arena _Data;


        public void InitInfo()
        {
            UIEventCallback.EventCall(UIEvent.Arena_RankingDialogShow);
        }

        protected override void OnAddContentsUpdater()
        {
            base.OnAddContentsUpdater();
            UIContentsUpdater.Add(Contents_Arena.Event.Arena_RankingList, this.gameObject, OnEvent_Arena_RankList);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(this.gameObject);
        }

        private void OnEvent_Arena_RankList(params object[] args)
        {
            this._Info = NetDataContainer.GetData<S2C_Arena_RankingList>(NetCommon.PacketType.Arena_RankingList);
            this._Data = DataManager.GetStageInfo<Data_StageInfo_Arena>(new TwoKey(10000, 1));

            this.UpdateUI();
        }

        public override void UpdateUI()
        {
            this.CreateList();
        }

        #region Function
        private void CreateList()
        {
            this.RemoveAll();
            
            // If UpdateUI runs before any ranking has arrived, the grid is still cleared and then
            // left empty.
            if (this._Info == null)
                return;

            for (int i = 0; i < this._Info.InfoList.Count; i++)
            {
                this._Widget_Slot.SetActive(true);

                var ob = Entity.Spawn(this._Widget_Slot.transform).gameObject;
                ob.transform.parent = this._Grid_SlotList.transform;
                ob.transform.localScale = Vector3.one;

                // Ranking slots take only the entry; unlike the rival and history slots, no deck
                // is passed.
                ob.GetComponent<UIWidget_Slot_Arena_RankingInfo>().InitSlot(this._Info.InfoList[i]);

                this._Widget_Slot.SetActive(false);
            }

            this._Grid_SlotList.Reposition();
        }

        private void RemoveAll()
        {
            // Reads the child count once, despawns child 0 that many times, then DetachChildren
            // unparents whatever remains, leaving the grid empty for CreateList.
            int count = this._Grid_SlotList.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Entity.Despawn(this._Grid_SlotList.transform.GetChild(0));
            }

            this._Grid_SlotList.transform.DetachChildren();
        }
        #endregion
    }
}
