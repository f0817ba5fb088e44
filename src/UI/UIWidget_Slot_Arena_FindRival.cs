/*
 * Shows one arena rival slot with its rank and battle power, and starts a match against that rival
 * for the given deck when challenged.
 */
using UnityEngine;

namespace UI
{
    public class UIWidget_Slot_Arena_FindRival : UIWidgetBase
    {
        [SerializeField] private UISprite _Sprite_Icon;
        [SerializeField] private GameObject _Group_SlotInfo;
        [SerializeField] private UILabel _Label_Name;
        [SerializeField] private UILabel _Label_Ranking;
        [SerializeField] private UILabel _Label_Power;
        [SerializeField] private UILabel _Label_Price;
        [SerializeField] private UIButton _Button_Challange;

        private NetCommon.DeckInfo _DeckInfo;
        private NetCommon.ArenaRivalInfo _Info;

        public void InitSlot(NetCommon.DeckInfo DeckInfo, NetCommon.ArenaRivalInfo info)
        {
            _DeckInfo = DeckInfo;
            _Info = info;
            _Group_SlotInfo.SetActive(true);
            UpdateUI();
        }

        /// <summary>
        /// Hides the info group without clearing _DeckInfo or _Info.
        /// </summary>
        public void InitEmpty()
        {
            _Group_SlotInfo.SetActive(false);
        }

        /// <summary>
        /// Both overrides are empty, so this slot subscribes to no content updates.
        /// </summary>
        protected override void OnAddContentsUpdater()
        {
            
        }

        protected override void OnRemoveContentsUpdater()
        {
            
        }

        public override void UpdateUI()
        {
            // UpdateUI expects _Info to be set, and InitSlot is the only shown path that calls it.
            _Label_Ranking.text = string.Format(ExcelData.DataManager.GetString("IDS_ARENAPOPUP2_title_2") , _Info.Rank);
            _Label_Power.text = string.Format(ExcelData.DataManager.GetString("IDS_ARENAPOPUP2_title_3"),_Info.BattlePower);
        }

        public void OnButtonChallange()
        {
            // Without a rival nothing is sent. Otherwise the event carries the deck and the
            // rival's SN.
            if (_Info == null)
                return;

            UIEventCallback.EventCall(UIEvent.Arena_Play, _DeckInfo , _Info.SN);
        }
    }
}
