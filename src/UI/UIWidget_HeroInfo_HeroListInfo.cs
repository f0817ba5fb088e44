/*
 * List row for one hero in the hero info popup. It draws the hero slot, a badge for reincarnation
 * or rebirth and a selection highlight, and it reports taps to the parent dialog through
 * OnHeroSelected. InitDeckInfo must run first; it clears the highlight and draws the row.
 */
using UnityEngine;

using NetCommon;

namespace UI
{
    public class UIWidget_HeroInfo_HeroListInfo : UIWidgetBase
    {
        [SerializeField]
        private UIWidget_Slot_Hero _SlotInfo;
        [SerializeField]
        private GameObject _Group_Rebirth;
        [SerializeField]
        private GameObject _Group_Reincarnation;
        [SerializeField]
        private UISprite _Sprite_Selected;

        private UIPopupDialog_HeroInfo _ParentDialog;
        private DeckInfo _DeckInfo;
        private HeroInfo _HeroInfo;

        public void InitDeckInfo(UIPopupDialog_HeroInfo parent, DeckInfo deckInfo, HeroInfo heroInfo)
        {
            _ParentDialog = parent;
            _DeckInfo = deckInfo;
            _HeroInfo = heroInfo;

            _Sprite_Selected.gameObject.SetActive(false);

            UpdateUI();
        }

        public override void UpdateUI()
        {
            _SlotInfo.Init(_HeroInfo);

            // Reincarnation wins over rebirth: with both timers set, only the reincarnation badge
            // shows, and with neither set, both badges are hidden.
            if (_HeroInfo.ReincarnationExpireTimeSec > 0)
            {
                _Group_Reincarnation.gameObject.SetActive(true);
                _Group_Rebirth.gameObject.SetActive(false);
            }
            else
            {
                _Group_Reincarnation.gameObject.SetActive(false);
                _Group_Rebirth.gameObject.SetActive(_HeroInfo.RebirthTimeSec > 0);
            }
        }

        public void SetSelected(bool e)
        {
            _Sprite_Selected.gameObject.SetActive(e);
        }

        protected override void OnAddContentsUpdater()
        {
            
        }

        protected override void OnRemoveContentsUpdater()
        {
            
        }

        public void OnButton_Select()
        {
            // A row with no hero does not notify the parent.
            if (_HeroInfo == null)
            {
                return;
            }

            _ParentDialog.OnHeroSelected(_HeroInfo);
        }
    }
}
