/*
 * Displays a hero slot: name, level, icons, class sprite, equipment enchant total, upgrade alarm,
 * a row of up to five stars and, for heroes set from a HeroInfo, stat figures. The HeroInfo and
 * FriendHeroInfo overloads of Init both pass into the five-value Init, which caches the values,
 * looks up the hero table row, reveals the controls and calls UpdateUI. UpdateUI fills each
 * assigned control from the cached row and values, then refreshes the stars and stats. InitEmpty
 * shows the empty sprite and hides the controls instead.
 */
using UnityEngine;
using System;
using ExcelData;
using NetCommon;

namespace UI
{
    public class UIWidget_Slot_Hero : UIWidgetBase
    {
        [SerializeField] UILabel _Label_Name;
        [SerializeField] UILabel _Label_Lv;
        [SerializeField] string _Format_Lv;
        [SerializeField] UILabel[] _Label_Stat;
        [SerializeField] UISprite[] _Sprite_Stat;
        [SerializeField] public UISprite _Sprite_Icon;
        [SerializeField] public UITexture _Sprite_Big_Icon;
        [SerializeField] public UISprite _Sprite_Empty;
        [SerializeField] UISprite _Sprite_Alarm;
        public UILabel _Label_EquipmentEnchant_Total;
        [SerializeField] GameObject _EnchantStarRoot;
        [NonSerialized] public UISprite[] _EnchantStar;
        [SerializeField] UISprite _Sprite_Job;

        int _HeroID;
        int _HeroLV;
        int _HeroRein;
        int _HeroAwake;
        int _EquipEnchantTotal;

        /// <summary>
        /// Table row for the current hero; null when the lookup fails, and UpdateUI then does
        /// nothing.
        /// </summary>
        ExcelData.Data_UnitHero _ExcelHeroInfo;

        /// <summary>
        /// Kept only when initialised from a HeroInfo; UpdateStatInfo needs it and skips the stats
        /// while it is null.
        /// </summary>
        NetCommon.HeroInfo _info;

        protected override void OnAwakeUI()
        {
            // The alarm starts hidden; UpdateUI later sets it from the hero's upgrade state.
            SetAlarm(false);
        }

        public void Init(NetCommon.HeroInfo info)
        {
            _info = info;
            Init(info.ID, info.LV, info.Reincarnation, info.Awake, info.GetEnchantTotal());
        }

        public void Init(NetCommon.FriendHeroInfo info)
        {
            // Clears any HeroInfo left from an earlier use of this slot, so stats of a different
            // hero are not computed; friend heroes pass an enchant total of 0 and so show "+0".
            _info = null;
            Init(info.ID, info.Lv, info.Reincarnation, info.Awake, 0);
        }

        public void Init(int id, int lv, int rein, int awake, int equipEnchantTotal)
        {
            _HeroID = id;
            _HeroLV = lv;
            _HeroRein = rein;
            _HeroAwake = awake;
            _EquipEnchantTotal = equipEnchantTotal;

            _ExcelHeroInfo = DataManager.Data_UnitHero.Find(_HeroID);
            // A missing row is only logged; the controls are still revealed below, but UpdateUI
            // returns without writing them.
            if (_ExcelHeroInfo == null)
            {
                UnityEngine.Debug.LogError(string.Format("히어로 데이터를 찾을수 없습니다.{0}", _HeroID));
            }

            if (null != _Sprite_Empty)
            {
                _Sprite_Empty.gameObject.SetActive(false);
            }

            EnableControl(true);

            UpdateUI();
        }

        /// <summary>
        /// Shows or hides every control that depends on hero data; optional controls are
        /// null-checked, but the two stat arrays are walked directly, so they must be assigned,
        /// even if empty.
        /// </summary>
        private void EnableControl(bool e)
        {
            if (null != _Label_Name)
            {
                _Label_Name.gameObject.SetActive(e);
            }
            if (null != _Label_Lv)
            {
                _Label_Lv.gameObject.SetActive(e);
            }
            foreach (UISprite data in _Sprite_Stat)
            {
                data.gameObject.SetActive(e);
            }

            foreach (UILabel stat in _Label_Stat)
            {
                stat.gameObject.SetActive(e);
            }
            if (null != _Sprite_Icon)
            {
                _Sprite_Icon.gameObject.SetActive(e);
            }
            if (null != _Sprite_Big_Icon)
            {
                _Sprite_Big_Icon.gameObject.SetActive(e);
            }
            if (null != _Sprite_Alarm)
            {
                // Enabling makes the alarm visible here, but UpdateUI then sets its real state
                // through SetAlarm.
                _Sprite_Alarm.gameObject.SetActive(e);
            }

            if (null != _Label_EquipmentEnchant_Total)
            {
                _Label_EquipmentEnchant_Total.gameObject.SetActive(e);
            }
            if (null != _EnchantStarRoot)
            {
                _EnchantStarRoot.gameObject.SetActive(e);
            }
            if (null != _Sprite_Job)
            {
                _Sprite_Job.gameObject.SetActive(e);
            }
        }

        public void InitEmpty()
        {
            if (null != _Sprite_Empty)
            {
                _Sprite_Empty.gameObject.SetActive(true);
            }

            EnableControl(false);
        }

        public override void UpdateUI()
        {
            if (_ExcelHeroInfo == null)
            {
                return;
            }

            if (null != _Label_Name)
            {
                _Label_Name.text = DataManager.GetString(_ExcelHeroInfo.Name);
            }
            if (null != _Sprite_Icon)
            {
                Utililty.SetSprite(_Sprite_Icon, _ExcelHeroInfo.Icon);
            }
            if (null != _Sprite_Big_Icon)
            {
                Utililty.SetBigSprite(_Sprite_Big_Icon, "Big Icon Textures/Hero/" + _ExcelHeroInfo.Icon);
            }
            if (null != _Label_Lv)
            {
                // Without a format the bare level is shown; a format such as "Lv.{0}" with level
                // 12 gives "Lv.12".
                if (string.IsNullOrEmpty(_Format_Lv))
                {
                    _Label_Lv.text = _HeroLV.ToString();
                }
                else
                {
                    _Label_Lv.text = string.Format(_Format_Lv, _HeroLV.ToString());
                }
            }
            if(null != _Sprite_Job)
            {
                // The sprite name uses the job enum's integer value, so a job of value 3 selects
                // "character_class_3"; SetDirty marks the sprite for rebuild with the new name.
                _Sprite_Job.spriteName = string.Format("character_class_{0}", (int)_ExcelHeroInfo.Job);
                _Sprite_Job.SetDirty();
            }
            if (null != _Label_EquipmentEnchant_Total)
            {
                _Label_EquipmentEnchant_Total.text = string.Format("+{0}", _EquipEnchantTotal);
            }

            SetAlarm(HeroAlarmDictionary.HaveUpgrade(_HeroID));

            // The stars use the reincarnation count as the lit count and the awake count as the
            // shown count.
            UpdateEnchantStar(_HeroRein, _HeroAwake);
            UpdateStatInfo();
        }

        /// <summary>
        /// Fills three stat slots from the stats HeroStat computes for the kept HeroInfo and the
        /// item list: slot 0 gets battle power, slot 1 the larger of PSD and MGD, and slot 2 the
        /// larger of ARM and MGR, with each sprite named after the stat shown. Once any label
        /// exists, at least three labels and three sprites are needed.
        /// </summary>
        void UpdateStatInfo()
        {
            if (_info == null)
            {
                return;
            }
            if (_Label_Stat.Length == 0)
            {
                return;
            }

            StatArray stat = HeroStat.GetHeroStat(_info,
                NetDataContainer.Item_InfoList, true);

            int battlePower = NetCommon.Stat.CalcBattlePower(stat);
            // N0 adds group separators and no decimals, so 12345 becomes "12,345" under a culture
            // that groups with commas.
            _Label_Stat[0].text = battlePower.ToString("N0");

            // On a tie the else branch runs, so equal values show MGD.
            if (stat[StatType.PSD] > stat[StatType.MGD])
            {
                _Label_Stat[1].text = stat[StatType.PSD].ToString("N0");
                _Sprite_Stat[1].spriteName = "PSD";
            }
            else
            {
                _Label_Stat[1].text = stat[StatType.MGD].ToString("N0");
                _Sprite_Stat[1].spriteName = "MGD";
            }
            _Sprite_Stat[1].SetDirty();

            // Likewise, a tie shows MGR.
            if (stat[StatType.ARM] > stat[StatType.MGR])
            {
                _Label_Stat[2].text = stat[StatType.ARM].ToString("N0");
                _Sprite_Stat[2].spriteName = "ARM";
            }
            else
            {
                _Label_Stat[2].text = stat[StatType.MGR].ToString("N0");
                _Sprite_Stat[2].spriteName = "MGR";
            }
            _Sprite_Stat[2].SetDirty();
        }

        /// <summary>
        /// 5개의 별을 갱신한다.
        /// awake갯수만큼 보여주고 이 갯수중에 enchant갯수만큼만 활성화 한다.
        /// </summary>
        public void UpdateEnchantStar(int e, int awake)
        {
            // On first use with a star root, five stars are cloned from the root's first child and
            // parented under the root. The template is switched on before cloning so the clones
            // start active, then switched off so only the clones remain visible.
            if (null != _EnchantStarRoot && _EnchantStar == null)
            {
                Transform tr = _EnchantStarRoot.transform.GetChild(0);
                tr.gameObject.SetActive(true);
                _EnchantStar = new UISprite[5];
                for (int i = 0; i < 5; i++)
                {
                    GameObject star = Instantiate(tr.gameObject) as GameObject;
                    star.transform.parent = _EnchantStarRoot.transform;
                    star.transform.localScale = Vector3.one;
                    star.transform.localPosition = Vector3.zero;
                    _EnchantStar[i] = star.GetComponent<UISprite>();
                }
                tr.gameObject.SetActive(false);
            }

            // Without a star root no stars are built and nothing is drawn.
            if (_EnchantStar == null)
            {
                return;
            }

            for (int i = 0; i < _EnchantStar.Length; i++)
            {
                // Example: awake 3 and e 2 show stars 1 to 3, with 1 and 2 lit as "star_b_1", 3
                // dim as "star_dim", and 4 and 5 hidden.
                var activeStar = i + 1 <= awake;
                var onEnchantStar = i + 1 <= e;
                
                _EnchantStar[i].gameObject.SetActive(activeStar);
                if (activeStar)
                {
                    _EnchantStar[i].spriteName = onEnchantStar ? "star_b_1" : "star_dim";
                    _EnchantStar[i].SetDirty();
                }
            }

            // After the visibility changes, a UIGrid on the root, if present, repositions its
            // children.
            UIGrid grid = _EnchantStarRoot.GetComponent<UIGrid>();
            if (null != grid)
            {
                grid.Reposition();
            }
        }

        public void SetAlarm(bool e)
        {
            if (null != _Sprite_Alarm)
            {
                _Sprite_Alarm.gameObject.SetActive(e);
            }
        }
    }
}
