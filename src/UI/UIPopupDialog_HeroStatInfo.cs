/*
 * Shows a hero's stats as two aligned text columns with an icon per row, and sizes three
 * background sprites to the row count. CreateStatList reads the stats from TooltipHero.Stat,
 * builds the name and value text, and clones the icon template once per stat on the first call
 * only. UpdateBG then stretches the backgrounds to fit.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using NetCommon;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroStatInfo")]
    public class UIPopupDialog_HeroStatInfo : UIPopupDialog
    {
        /// <summary>
        /// Row height in UI units, used for both icon spacing and background sizing.
        /// </summary>
        private const float _bgLineHeight = 29f;
        [SerializeField] private UILabel _Label_Title;
        [SerializeField] private UISprite _Sprite_BG;
        [SerializeField] private UISprite _Sprite_DlgBG1;
        [SerializeField] private UISprite _Sprite_DlgBG2;
        [SerializeField] private UILabel _Label_Stat_Name;
        [SerializeField] private UILabel _Label_Stat_Value;
        [SerializeField] private UISprite _Sprite_Stat_Icon;

        private HeroInfo _HeroInfo;
        private Vector2 _bgLocalSize;
        /// <summary>
        /// Set after the first CreateStatList so icons are cloned only once; later refreshes keep
        /// the first call's icons, types and count.
        /// </summary>
        bool createIcon;

        protected override void OnAwakeUI()
        {
            _bgLocalSize.x = _Sprite_DlgBG1.width;
            _bgLocalSize.y = _Sprite_DlgBG1.height;
        }

        public void InitInfo(HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            CreateStatList();
        }

        private void CreateStatList()
        {
            // The template is active while being cloned so clones start visible, and it is hidden
            // again after the loop.
            _Sprite_Stat_Icon.gameObject.SetActive(true);
            StringBuilder statBuilder = new StringBuilder();
            StringBuilder statValueBuilder = new StringBuilder();

            Dictionary<TooltipType, TooltipData> list = TooltipHero.Stat(_HeroInfo, 0);
            int index = 0;
            foreach (var data in list.Values)
            {
                statBuilder.Append(Tooltip.GetStatName(data.type));

                // The value text uses NGUI colour markup: value1, then the gain over value2 in
                // green with one decimal, so 120 and 100 give 120[009900](+20.0)[-]. Rows without
                // displayValue add only the line break, which keeps both columns aligned.
                if (data.displayValue)
                    statValueBuilder.Append(string.Format("{0}[009900](+{1:F1})[-]", data.value1, data.value1 - data.value2));

                if (index + 1 < list.Count)
                {
                    statBuilder.Append("\n");
                    statValueBuilder.Append("\n");
                }

                if (!createIcon)
                {
                    GameObject clone = Instantiate(_Sprite_Stat_Icon.gameObject) as GameObject;
                    clone.transform.parent = _Sprite_Stat_Icon.transform.parent;
                    clone.transform.position = _Sprite_Stat_Icon.transform.position;
                    clone.transform.localScale = Vector3.one;
                    UISprite cloneSprite = clone.GetComponent<UISprite>();
                    // The icon's sprite name is the stat's TooltipType name.
                    cloneSprite.spriteName = data.type.ToString();
                    cloneSprite.SetDirty();

                    Vector3 pos = _Sprite_Stat_Icon.transform.localPosition;
                    // Each icon sits one row below the last, so index 2 is 58 units below the
                    // template.
                    pos.y -= index * _bgLineHeight;
                    cloneSprite.transform.localPosition = pos;
                }

                index++;
            }

            _Label_Stat_Name.text = statBuilder.ToString();
            _Label_Stat_Value.text = statValueBuilder.ToString();
            _Sprite_Stat_Icon.gameObject.SetActive(false);

            UpdateBG(list.Count);
            createIcon = true;
        }

        /// <summary>
        /// Heights scale with the row count. Five rows give 145 for the main background, and 245
        /// and 155 for the two dialog sprites (plus 100 and plus 10).
        /// </summary>
        private void UpdateBG(int count)
        {
            _Sprite_DlgBG1.height = (int)(count * _bgLineHeight) + 100;
            _Sprite_DlgBG2.height = (int)(count * _bgLineHeight) + 10;
            _Sprite_BG.height = (int)(count * _bgLineHeight);
        }

        public void OnButton_Ok()
        {
            Hide();
        }
    }
}
