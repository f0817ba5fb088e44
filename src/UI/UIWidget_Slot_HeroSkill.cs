/*
 * Shows one hero skill's name, description, required level and icon. The HeroInfo overload
 * resolves the skill id from the hero table row's Skill array at the given slot index, while the
 * other overload takes the id and level directly. Both fetch the skill row and its level stat row,
 * then call UpdateUI. UpdateUI reads the skill row without a null check, so one Init must run
 * first.
 */
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
    /// <summary>
    /// 히어로 스킬 정보 위젯입니다.
    /// </summary>
    public class UIWidget_Slot_HeroSkill : UIWidgetBase
    {
        [SerializeField] UILabel _Label_Name;
        [SerializeField] UILabel _Label_Desc;
        [SerializeField] UILabel _Label_Lv;
        [SerializeField] string _Format_Lv;
        [SerializeField] UISprite _Sprite_Icon;
        [SerializeField] UISprite _Sprite_BG;

        [HideInInspector] public int _SkillSlotIndex;
        [HideInInspector] public HeroInfo _HeroInfo;
        [HideInInspector] public ExcelData.Data_UnitHero _ExcelHeroInfo;
        [HideInInspector] public ExcelData.Data_SkillUnit _ExcelHeroSkillInfo;
        [HideInInspector] public ExcelData.Data_LvStatUnitSkill _ExcelHeroSkillStatInfo;

        protected override void OnAwakeUI()
        {
        }

        public void Init(HeroInfo info, int skillSlotIndex)
        {
            _HeroInfo = info;
            _SkillSlotIndex = skillSlotIndex;
            _ExcelHeroInfo = DataManager.Data_UnitHero.Find(info.ID);

           
            // The slot index must lie within the hero row's Skill array.
            int id = _ExcelHeroInfo.Skill[skillSlotIndex];
            _ExcelHeroInfo = DataManager.Data_UnitHero.Find(info.ID);
            _ExcelHeroSkillInfo = DataManager.Data_SkillUnit.Find(id);
            // Level stat row for this skill at the hero's current level.
            _ExcelHeroSkillStatInfo = LvStatCalculator.Data_LvStatUnitSkill(id, info.LV);

            UpdateUI();
        }

        /// <summary>
        /// Only the skill rows change here; the hero fields keep whatever an earlier Init set.
        /// </summary>
        public void Init(int id,int lv,int enchant,int equipEnchantTotal)
        {
            _ExcelHeroSkillInfo = DataManager.Data_SkillUnit.Find(id);
            _ExcelHeroSkillStatInfo = LvStatCalculator.Data_LvStatUnitSkill(id, lv);

            UpdateUI();
        }

        /// <summary>
        /// Active mode hides the level label and draws the icon fully opaque; inactive mode shows
        /// the label and halves the icon's alpha.
        /// </summary>
        public void SetActiveMode(bool a)
        {
            _Label_Lv.gameObject.SetActive(!a);
            _Sprite_Icon.alpha = (a)? 1.0f : 0.5f; 
        }

        public override void UpdateUI()
        {
            if (null != _Label_Name)
            {
                _Label_Name.text = DataManager.GetString(_ExcelHeroSkillInfo.Name);
            }
            if (null != _Label_Desc)
            {
                _Label_Desc.text = DataManager.GetString(_ExcelHeroSkillInfo.Desc);
            }
            if (null != _Label_Lv)
            {
                // Shows the skill's LimitLv through _Format_Lv, not the hero's level.
                _Label_Lv.text = string.Format(_Format_Lv, _ExcelHeroSkillInfo.LimitLv);
            }
            if (null != _Sprite_Icon)
            {
                _Sprite_Icon.spriteName = _ExcelHeroSkillInfo.Icon;
                _Sprite_Icon.SetDirty();
            }
        }
    }
}
