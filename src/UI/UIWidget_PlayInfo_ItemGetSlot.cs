/*
 * Shows one tactic skill slot. Initialize stores the deck, the slot index and the tactic table
 * row. UpdateUI sets the icon and looks up the matching UserSkill on UnitManager.LeftUser. Every
 * frame, UpdateCooltime uses that skill's cooldown ratio and remaining time to drive the fill
 * sprite, the off overlay and an mm:ss label. Each wave start re-runs UpdateUI, so the skill
 * lookup is repeated then.
 */
using UnityEngine;
using InGame;
using ExcelData;
using NetCommon;

namespace UI
{
    public class UIWidget_PlayInfo_ItemGetSlot : UIWidgetBase
    {
        [SerializeField] private UISprite _Sprite_BG;
        [SerializeField] private UISprite _Sprite_Icon;           
        [SerializeField] private UISprite _Sprite_Cooltime;
        [SerializeField] private UISprite _Sprite_CooltimeOff;
        [SerializeField] private UILabel _Label_Cooltime;

        DeckInfo _deckInfo;
        UserSkill _userSkill = null;
        Data_SkillTactic _dataTactic;
        public int _slotID;
        public int SlotID { get { return _slotID; } }
        /// <summary>
        /// Returns -1 until Initialize has found a tactic row.
        /// </summary>
        public int TacticID { get { return _dataTactic == null ? -1 : _dataTactic.Id; } }
        protected override void OnStartUI()
        {

        }

        /// <summary>
        ///  슬롯 정보 초기화
        /// </summary>
        /// <param name="tacticInfo">전술 정보</param>
        /// <param name="slotID">전술 슬롯 인덱스</param>
        public void Initialize(DeckInfo deckInfo, TacticInfo tacticInfo, int slotID)
        {
            _slotID = slotID;
            _deckInfo = deckInfo;
            _dataTactic = DataManager.Data_SkillTactic.Find(tacticInfo.ID);

            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (_deckInfo == null)
                return;

            // _dataTactic is dereferenced without a check, so Initialize must have found a row for
            // tacticInfo.ID before a deck is set.
            Utililty.SetSprite(_Sprite_Icon, _dataTactic.Icon);

            // With no LeftUser, _userSkill keeps its earlier value, null at first, and
            // UpdateCooltime then returns without drawing.
            if(UnitManager.LeftUser != null)
            {
                _userSkill = UnitManager.LeftUser.Skill.GetSkill(_dataTactic.Id);
            }
        }

        void Update()
        {
            UpdateCooltime();
        }

        public void UpdateCooltime()
        {
            if (_userSkill == null)
                return;

            // A ratio of 1 or more counts as usable: the off overlay is hidden and the fill sprite
            // is full.
            bool isUsable = _userSkill.CooltimeRatio >= 1f;
            _Sprite_CooltimeOff.gameObject.SetActive(isUsable == false);
            _Sprite_Cooltime.fillAmount = _userSkill.CooltimeRatio;

            // Example: Cooltime 125.7 gives min 2 and sec 5, shown as 02:05. D2 only pads, so 100
            // or more minutes print three digits.
            int min = (int)(_userSkill.Cooltime / 60);
            int sec = (int)(_userSkill.Cooltime % 60);

            _Label_Cooltime.text = string.Format("{0:D2}:{1:D2}", min, sec);
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveStart, gameObject, OnEvent_BattleDeck_RPG_StageWaveStart);
        }

        protected override void OnRemoveContentsUpdater()
        {
            // Removes every subscription held by this gameObject, not just the wave-start one
            // added above.
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
        {
            UpdateUI();
        }
    }
}
