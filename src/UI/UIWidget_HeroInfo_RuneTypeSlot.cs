/*
 * Tile for one rune type. InitInfo counts how many unequipped runes with that ID the user owns,
 * then UpdateUI shows the count, the localized type name and an icon. Tapping opens the rune
 * switch popup for the same hero and rune ID.
 */
using UnityEngine;

using ExcelData;
using NetCommon;

namespace UI
{
    public class UIWidget_HeroInfo_RuneTypeSlot : UIWidgetBase
    {
        [SerializeField]
        private UILabel _Label_RuneTypeName;

        [SerializeField]
        private GameObject _Group_RuneCount;
        [SerializeField]
        private UILabel _Label_RuneCount;

        [SerializeField]
        private UISprite _Sprite_Icon;

        private int             _RuneID;
        private int             _Count;
        private HeroInfo _HeroInfo;

        public void InitInfo(HeroInfo HeroInfo, int RuneID)
        {
            _HeroInfo = HeroInfo;
            _RuneID = RuneID;
            // The count is taken only here. UpdateUI just shows it again, so it stays stale until
            // InitInfo runs again.
            _Count = GetRuneCount();

            UpdateUI();
        }

        private int GetRuneCount()
        {
            int count = 0;
            
            var list = NetDataContainer.UserInfo.Item_InfoList.InfoList;
            for (int i = 0; i < list.Count; ++i)
            { 
                // Items without rune data are not runes, and a positive HeroID marks a rune that a
                // hero wears, so both are skipped. Only free runes with a matching ID are counted.
                if (list[i].RuneInfo == null)
                {
                    continue;
                }

                if (list[i].RuneInfo.HeroID > 0)
                {
                    continue;
                }

                if (list[i].ID == _RuneID)
                {
                    ++count;
                }
            }

            return count;
        }

        public override void UpdateUI()
        {
            _Group_RuneCount.SetActive(true);
            _Label_RuneCount.text = _Count.ToString();
            // The name key and the icon sprite both come from the ID: ID 12 reads IDS_RUNETYPE_12
            // and uses sprite "12".
            _Label_RuneTypeName.text = DataManager.GetString(string.Format("IDS_RUNETYPE_{0}", _RuneID));
            _Sprite_Icon.spriteName = _RuneID.ToString();
            _Sprite_Icon.SetDirty();
        }

        public void OnButton_Selected()
        {
            UIScreen_Popup.Show<UIPopupDialog_RuneSwitch>("UIPopupDialog_RuneSwitch", false,
                delegate(UIPopupDialog_RuneSwitch dlg)
                    {
						dlg.InitInfo(_HeroInfo, _RuneID);
                    }
            );
        }

    }
}
