/*
 * Asks for confirmation before starting a reincarnation with the chosen passive, raising a
 * time-based or ruby-based event on OK.
 */
using ExcelData;
using NetCommon;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroReincarnationWarning")]
    public class UIPopupDialog_HeroReincarnationWarning : UIPopupDialog
    {
        private HeroInfo _HeroInfo;
        private Data_ReincarnationHero _HeroReinData;
        private int _SelectedPassive = 0;
        private bool _UseRuby;

        public void InitInfo(HeroInfo heroInfo, bool useRuby, int passive)
        {
            _HeroInfo = heroInfo;
            _UseRuby = useRuby;
            _SelectedPassive = passive;
            // The next reincarnation's row is read only for its ruby price on OK.
            _HeroReinData = DataManager.Data_ReincarnationHero.Find(new TwoKey(heroInfo.ID, heroInfo.Reincarnation + 1));
            UpdateUI();
        }

        public override void UpdateUI()
        {
        }

        public void OnButton_Ok()
        {
            if (!_UseRuby)
                UIEventCallback.EventCall(UIEvent.HeroReincarnationByTime, _HeroInfo, _SelectedPassive);
            else if (_HeroReinData.Complete_PriceRuby <= NetDataContainer.UserInfo.Ruby)
                UIEventCallback.EventCall(UIEvent.HeroReincarnationByRuby, _HeroInfo, _SelectedPassive);
            else
            {
                PlayTalk(InGame.GameConstData.Instance.UITalkInfoList.UI_Need_Ruby, transform);
                return;
            }

            // Once an event is raised, this dialog and any open confirm dialog are both hidden.
            Hide();
            UIScreen_Popup.instance.HideChild<UIPopupDialog_HeroReincarnationConfirm>();
        }

        public void OnButton_Cancel()
        {
            Hide();
        }
    }
}
