/*
 * Popup that shows one hero in a slot widget after a summon. InitInfo stores the hero and draws it
 * at once through UpdateUI, which does nothing until a hero has been set. The OK button only hides
 * the dialog. While registered, the dialog also listens for tutorial content updates, keyed to its
 * own GameObject so the removal hook can drop that listener again.
 */
using ExcelData;
using NetCommon;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroSummonComplete")]
    public class UIPopupDialog_HeroSummonComplete : UIPopupDialog
    {
        [SerializeField]
        private UILabel _Label_Title;
        [SerializeField]
        private UIWidget_Slot_Hero _Widget_SlotInfo;
        [SerializeField]
        private UILabel _Label_Message;

        private HeroInfo _HeroInfo;

        public void InitInfo(HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;

            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (_HeroInfo == null)
            {
                return;
            }

            _Widget_SlotInfo.Init(_HeroInfo);
        }

        public void OnButton_Ok()
        {
            Hide();
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        private void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            var step = (Contents_Tutorial.TutorialStep)(int)args[0];
            var subStep = (int)args[1];
        }
    }
}
