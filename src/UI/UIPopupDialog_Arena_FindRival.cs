/*
 * A popup that lists arena rivals for the player's deck. InitInfo stores the deck and requests a
 * list through the refresh event. The list arrives later with the Arena_RivalList content event,
 * which loads it from NetDataContainer and redraws. Slots are created once and reused on each
 * refresh. An empty list shows the top-ranking group instead, and the popup closes when the
 * Arena_Play event fires.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace UI
{
    [UIDialogPath(Utility.DialogResType.Resources, "Dialog/Dlg_PopupArena/UIPopupDialog_Arena_FindRival")]
    public class UIPopupDialog_Arena_FindRival : UIPopupDialog
    {
        [SerializeField] private UIWidget_Slot_Arena_FindRival _Prefab_Widget_Slot;
        [SerializeField] private UIGrid _Grid;
        [SerializeField] private UIButton _Button_Refresh;

        [SerializeField] private GameObject _Group_RivalList;
        [SerializeField] private GameObject _Group_TopRanking;

        private S2C_Arena_RivalList _Info;
        private Data_StageInfo_Arena _Data;
        private NetCommon.DeckInfo _DeckInfo;

        private List<UIWidget_Slot_Arena_FindRival> _Widget_SlotList = new List<UIWidget_Slot_Arena_FindRival>();

        public void InitInfo(NetCommon.DeckInfo DeckInfo)
        {
            // The deck is stored before the event is raised, so it is already set whenever the
            // rival list arrives.
            this._DeckInfo = DeckInfo;
            UIEventCallback.EventCall(UIEvent.Arena_RefreshRivalList);
        }

        protected override void OnAddContentsUpdater()
        {
            base.OnAddContentsUpdater();
            UIContentsUpdater.Add(Contents_Arena.Event.Arena_RivalList, this.gameObject, OnEvent_Arena_RivalList);
            UIContentsUpdater.Add(Contents_Arena.Event.Arena_Play, this.gameObject, OnEvent_Arena_Play);
        }

        protected override void OnRemoveContentsUpdater()
        {
            // Removes every handler registered for this game object, which drops both events added
            // above together.
            UIContentsUpdater.Remove(this.gameObject);
        }

        private void OnEvent_Arena_RivalList(params object[] args)
        {
            this._Info = NetDataContainer.GetData<S2C_Arena_RivalList>(NetCommon.PacketType.Arena_RivalList);
            this._Data = DataManager.GetStageInfo<Data_StageInfo_Arena>(new TwoKey(10000, 1));

            this.UpdateUI();
        }

        private void OnEvent_Arena_Play(params object[] args)
        {
            this.Hide();
        }

        public override void UpdateUI()
        {
            this.CreateList();

			if (this._Info.InfoList.Count == 0)
			{
				this._Group_TopRanking.gameObject.SetActive(true);
				this._Group_RivalList.gameObject.SetActive(false);
			}
			else
			{
				this._Group_TopRanking.gameObject.SetActive(false);
				this._Group_RivalList.gameObject.SetActive(true);
				// The loop runs over the slots, not the list. With 5 slots and 3 rivals, slots 3
				// and 4 are emptied; with 3 slots and 5 rivals, the last two rivals are not shown.
				for (int i = 0; i < this._Widget_SlotList.Count; i++)
				{
					if (i < this._Info.InfoList.Count)
					{
						this._Widget_SlotList[i].InitSlot(this._DeckInfo, this._Info.InfoList[i]);
					}
					else
					{
						this._Widget_SlotList[i].InitEmpty();
					}
				}
			}
        }

        public void OnButton_Refresh()
        {
            UIEventCallback.EventCall(UIEvent.Arena_RefreshRivalList);
        }

        #region Function
        private void CreateList()
        {
            // Slots are built only while none exist. A first list with no entries builds none, so
            // building waits for the first non-empty list, and that list's length then fixes the
            // slot count.
            if (this._Widget_SlotList.Count == 0)
            {
                // The template is switched on during spawning so the clones come out active. It is
                // switched off afterwards so the template itself stays hidden in the grid.
                this._Prefab_Widget_Slot.gameObject.SetActive(true);

                for (int i = 0; i < this._Info.InfoList.Count; i++)
                {
                    var ob = Entity.Spawn(this._Prefab_Widget_Slot.transform).gameObject;
                    ob.transform.parent = this._Grid.transform;
                    ob.transform.localScale = Vector3.one;

                    this._Widget_SlotList.Add(ob.GetComponent<UIWidget_Slot_Arena_FindRival>());
                }

                this._Prefab_Widget_Slot.gameObject.SetActive(false);
                this._Grid.Reposition();
            }
        }
        #endregion
    }
}
