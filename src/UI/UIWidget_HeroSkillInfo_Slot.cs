/*
 * Skill slot in a hero info view. It shows a skill as unlocked or locked by level, toggling a lock
 * mask and two optional backgrounds, and it opens the hero skill popup on tap.
 */
using ExcelData;
using NetCommon;
using UnityEngine;

namespace UI
{
    public class UIWidget_HeroSkillInfo_Slot : UIWidgetBase
    {
        [SerializeField]
        UIWidget_Slot_HeroSkill _Slot_Skill;
        
        [SerializeField]
        UISprite[] _Sprite_BG;

        [SerializeField]
        UISprite _Sprite_LockMask;

        HeroInfo _Info;
        
        public void InitInfo(HeroInfo info, int skillSlotID)
        {
            _Info = info;
            _Slot_Skill.Init(info, skillSlotID);
            UpdateUI();
        }

        public override void UpdateUI()
        {
            // Unlocked once the skill's level reaches its limit level: Lv 5 with LimitLv 5 is
            // unlocked, Lv 4 is not. _Slot_Skill.Init must run first so these table entries are
            // loaded.
            var act = _Slot_Skill._ExcelHeroSkillStatInfo.Lv >= _Slot_Skill._ExcelHeroSkillInfo.LimitLv;
            _Slot_Skill.SetActiveMode(act);

            if (null != _Sprite_LockMask)
            {
                _Sprite_LockMask.gameObject.SetActive(!act);
            }

            // The mask and backgrounds are optional. Index 0 shows when unlocked and index 1 when
            // locked, each only if the array is long enough.
            if (_Sprite_BG != null && _Sprite_BG.Length > 0)
            {
                _Sprite_BG[0].gameObject.SetActive(act);
            }

            if (_Sprite_BG != null && _Sprite_BG.Length > 1)
            {
                _Sprite_BG[1].gameObject.SetActive(!act);
            }
        }

        public void OnButton_Selected()
        {
            UIScreen_Popup.Show<UIPopupDialog_HeroSkillInfo>("UIPopupDialog_HeroSkillInfo", false,
                delegate(UIPopupDialog_HeroSkillInfo dlg)
                {
                    dlg.InitInfo(_Info);
                }
            );
        }
    }
}
