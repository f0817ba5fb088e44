/*
 * Fills one tactic slot widget. Init looks up the tactic's data row by ID, then UpdateUI fills the
 * name, description, icons, level and upgrade alarm, and finally the stat labels. Only
 * Init(TacticInfo) stores _info, which the stat labels need. Init(id, lv) does not clear it, so
 * stats keep coming from the last TacticInfo given. SetShowNextLevelStatMode only stores a flag,
 * so call it before Init or call UpdateUI afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using ExcelData;

namespace UI
{
    public class UIWidget_Slot_Tactic : UIWidgetBase
    {
        [SerializeField]
        UILabel _Label_Name;

        [SerializeField]
        UILabel _Label_Desc;

        [SerializeField]
        UILabel _Label_Lv;

        [SerializeField]
        string _Format_Lv;

        [SerializeField]
        UISprite _Sprite_Icon;

        [SerializeField]
        UITexture _Sprite_BigIcon;

        [SerializeField]
        UISprite _Sprite_Alarm;

        [SerializeField]
        UILabel[] _Label_Stat;

        [SerializeField]
        UISprite[] _Sprite_Stat;


        int _ID;
        int _LV;
        Data_SkillTactic _ExcelInfo;

        /// <summary>
        /// Stays null until Init(TacticInfo) runs. While it is null, UpdateStatInfo leaves the stat
        /// labels untouched.
        /// </summary>
        NetCommon.TacticInfo _info;

        bool _ShowNextLevelStatMode;



        protected override void OnAwakeUI()
        {
            // Hides the alarm until UpdateUI decides whether it is needed.
            SetAlarm(false);
        }

        public void Init(NetCommon.TacticInfo info)
        {
            // A null info is ignored, and the widget keeps its previous contents.
            if (info == null) return;

            _info = info;
            Init(info.ID, info.LV);
        }

        public void Init(int id, int lv)
        {
            _ID = id;
            _LV = lv;
            // If no row matches the ID, _ExcelInfo is null and UpdateUI returns early, leaving the
            // labels as they were.
            _ExcelInfo = DataManager.Data_SkillTactic.Find(_ID);

            UpdateUI();
        }

        public void SetShowNextLevelStatMode(bool e)
        {
            _ShowNextLevelStatMode = e;
        }

        public override void UpdateUI()
        {
            if (_ExcelInfo == null) return;

            if (null != _Label_Name)
                _Label_Name.text = DataManager.GetString(_ExcelInfo.Name);

            if (null != _Label_Desc)
                _Label_Desc.text = DataManager.GetString(_ExcelInfo.Desc);

            if (null != _Sprite_Icon)
                Utililty.SetSprite(_Sprite_Icon, _ExcelInfo.Icon);

            if (null != _Sprite_BigIcon)
                Utililty.SetBigSprite(_Sprite_BigIcon, "Big Icon Textures/Tactic/" + _ExcelInfo.Icon);

            if (null != _Label_Lv)
            {
                // With no format, the label shows the bare number. With a format such as "Lv.{0}"
                // and _LV of 3, it shows "Lv.3".
                if (string.IsNullOrEmpty(_Format_Lv) == true)
                {
                    _Label_Lv.text = _LV.ToString();
                }
                else
                {
                    _Label_Lv.text = string.Format(_Format_Lv, _LV);
                }
            }

            SetAlarm(TacticAlarmDictionary.HaveUpgrade(_ID));

            UpdateStatInfo();
        }

        void UpdateStatInfo()
        {
            if (_info == null) return;

            if (_Label_Stat.Length == 0) return;


            // Clears every stat label first, so any stat missing from the tooltip list shows
            // blank.
            for (int stat = 0; stat < _Label_Stat.Length; stat++)
                _Label_Stat[stat].text = string.Empty;

            List<TooltipData> LevelupDataList = TooltipTactic.LevelUp(_info);

            // A Damage entry goes to label 0, a Cooltime entry to label 1, and any other type
            // writes its stat name to label 2, so the array needs at least three labels. In
            // next-level mode, value1 1234 and value2 1500 become "1,234>1,500" under an en-US
            // culture.
            for (int l = 0; l < LevelupDataList.Count; l++)
            {
                var tooltip = LevelupDataList[l];
                if (tooltip.type == TooltipType.Damage)
                {
                    if (_ShowNextLevelStatMode)
                        _Label_Stat[0].text = string.Format("{0}>{1}", tooltip.value1.ToString("N0"), tooltip.value2.ToString("N0"));
                    else
                        _Label_Stat[0].text = string.Format("{0}", tooltip.value1.ToString("N0"));
                }
                else if (tooltip.type == TooltipType.Cooltime)
                {
                    if (_ShowNextLevelStatMode)
                        _Label_Stat[1].text = string.Format("{0}>{1}", tooltip.value1.ToString("N0"), tooltip.value2.ToString("N0"));
                    else
                        _Label_Stat[1].text = string.Format("{0}", tooltip.value1.ToString("N0"));
                }
                else
                {
                    _Label_Stat[2].text = Tooltip.GetStatName(tooltip.type);
                }
            }
        }

        public void SetAlarm(bool e)
        {
            // This does nothing when no alarm sprite is assigned.
            if (null != _Sprite_Alarm)
            {
                _Sprite_Alarm.gameObject.SetActive(e);
            }
        }
    }
}
