/*
 * Summoner level-up popup. It compares the level from the earlier stored experience with the
 * current level and shows the heal percent for the new level. Closing by the background or the
 * close button hides it and notifies the popup screen.
 */
using ExcelData;
using InGame;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_SummonerLevelUp")]
    public class UIPopupDialog_SummonerLevelUp : UIPopupDialog
    {
        [SerializeField]
        private UITexture _Sprite_Icon;
        [SerializeField]
        private UILabel[] _Label_Lv;
        [SerializeField]
        private UILabel _Label_Desc;

        public void InitInfo()
        {
            UpdateUI();
        }

        public override void UpdateUI()
        {
            // Both levels are derived from experience totals, so
            // Contents_BattleDeck.SummonerExpBefore must hold the earlier total before this popup
            // opens.
            int prevLv = DataManager.GetSummonerLv(Contents_BattleDeck.SummonerExpBefore);
            int currLv = DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);

            _Label_Lv[0].text = string.Format("Lv.{0}", prevLv);
            _Label_Lv[1].text = string.Format("Lv.{0}", currLv);

            _Label_Desc.text = string.Format(DataManager.GetString("IDS_RESULTPOPUP_title_4"), DataManager.Data_LvUpSummoner.Find(currLv).HpHealPercent);
        }

        public override void OnButton_Background()
        {
            Hide();
            UIScreen_Popup.OnClosePopup();
        }

        public override void OnButton_Close()
        {         
            Hide();
            UIScreen_Popup.OnClosePopup();
        }
    }
}
