/*
 * Shows a hero's rune table: nine rune slots on a 3×3 board, ten rune-type slots, and labels with
 * line-bonus and stat totals. Slot indexes run row by row, so 0–2 is the top row, 4 is the centre,
 * and 0-4-8 and 2-4-6 are the diagonals. Each of the eight lines counts as a bingo when
 * AwakenRuneStat.IsLineBonus accepts its three runes. InitDeckInfo and the rune events follow the
 * same order: BuildBingoState fills the shared bingo array, UpdateUI refreshes slots and labels,
 * then a bingo pass shows line effects and slot animations from that array. A push replays action
 * animations and sound only for lines through the changed slot, and only after that slot's insert
 * animation ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using NetCommon;
using ExcelData;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroRuneTable")]
    public class UIPopupDialog_HeroRuneTable : UIPopupDialog
    {
        /// <summary>
        /// The eight lines of the 3×3 board. The values double as indexes into _BingoState and
        /// _LineAnimator, and Max gives their count.
        /// </summary>
        public enum BingoLineType
        {
            Horizontal_Top = 0,
            Horizontal_Center,
            Horizontal_Bottom,
            Vertical_Left,
            Vertical_Center,
            Vertical_Right,
            Cross_Left,
            Cross_Right,
            Max,
        }

        /// <summary>
        /// Parents for the nine rune slots, indexed like the board (0–2 top row, 4 centre), so it
        /// needs at least nine entries.
        /// </summary>
        [SerializeField] private Transform[] _Grid_RunePage;
        /// <summary>
        /// Template cloned for the eight outer slots; it is active only while CreateRuneList clones
        /// it.
        /// </summary>
        [SerializeField] private UIWidget_HeroInfo_AwakenRunSlot _AwakenRuneSlot;
        /// <summary>
        /// Template cloned only for the centre slot, index 4.
        /// </summary>
        [SerializeField] private UIWidget_HeroInfo_AwakenRunSlot _AwakenRuneSlot_Big;
        [SerializeField] private UILabel _Label_Stat;
        [SerializeField] private UILabel _Label_BonusStat;

        [SerializeField] private UITable _Grid_ChangeRune;
        [SerializeField] private UIWidget_HeroInfo_RuneTypeSlot _Widget_RuneTypeSlot;

        /// <summary>
        /// One line effect per BingoLineType, in enum order; each is shown only while its line is
        /// complete.
        /// </summary>
        [SerializeField] private Animator[] _LineAnimator;

        private HeroInfo _HeroInfo;
        /// <summary>
        /// Board slots in index order 0–8, filled once by CreateRuneList.
        /// </summary>
        private List<UIWidget_HeroInfo_AwakenRunSlot> _AwakenRuneSlotList = new List<UIWidget_HeroInfo_AwakenRunSlot>();
        private List<UIWidget_HeroInfo_RuneTypeSlot> _RuneChangeSlotList = new List<UIWidget_HeroInfo_RuneTypeSlot>();

        /// <summary>
        /// Completion flag per line, indexed by BingoLineType. The array is static, so every
        /// instance of this dialog shares it, and each refresh rebuilds all eight entries with
        /// BuildBingoState before reading them.
        /// </summary>
        private static bool[] _BingoState = new bool[(int)BingoLineType.Max];

        /// <summary>
        /// Slot widgets are created once here; later refreshes only re-initialise them.
        /// </summary>
        protected override void OnAwakeUI()
        {
            CreateRuneList();
            CreateRuneTypeSlotList();
        }

        /// <summary>
        /// Bingo flags must be built before UpdateBingoState reads them, so BuildBingoState comes
        /// first.
        /// </summary>
        public void InitDeckInfo(HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;
            BuildBingoState();
            UpdateUI();
            UpdateBingoState();
        }

        /// <summary>
        /// Recomputes all eight flags from the hero's current RuneSNList. It must run whenever the
        /// runes change and before any IsBingoState or SetBingoState call.
        /// </summary>
        private void BuildBingoState()
        {
            for (int i = 0; i < (int)BingoLineType.Max; ++i)
                _BingoState[i] = CalcBingoState((BingoLineType)i);
        }

        /// <summary>
        /// Maps a line to its three slot indexes and asks AwakenRuneStat.IsLineBonus whether those
        /// runes form a bonus; RuneSNList must hold at least nine entries. Max or any other value
        /// falls through to false.
        /// </summary>
        private bool CalcBingoState(BingoLineType type)
        {
            switch (type)
            {
                case BingoLineType.Horizontal_Top:  return AwakenRuneStat.IsLineBonus(_HeroInfo.RuneSNList[0], _HeroInfo.RuneSNList[1], _HeroInfo.RuneSNList[2], NetDataContainer.Item_InfoList);
                case BingoLineType.Horizontal_Center:   return AwakenRuneStat.IsLineBonus(_HeroInfo.RuneSNList[3], _HeroInfo.RuneSNList[4], _HeroInfo.RuneSNList[5], NetDataContainer.Item_InfoList);
                case BingoLineType.Horizontal_Bottom:   return AwakenRuneStat.IsLineBonus(_HeroInfo.RuneSNList[6], _HeroInfo.RuneSNList[7], _HeroInfo.RuneSNList[8], NetDataContainer.Item_InfoList);
                case BingoLineType.Vertical_Left:   return AwakenRuneStat.IsLineBonus(_HeroInfo.RuneSNList[0], _HeroInfo.RuneSNList[3], _HeroInfo.RuneSNList[6], NetDataContainer.Item_InfoList);
                case BingoLineType.Vertical_Center:     return AwakenRuneStat.IsLineBonus(_HeroInfo.RuneSNList[1], _HeroInfo.RuneSNList[4], _HeroInfo.RuneSNList[7], NetDataContainer.Item_InfoList);
                case BingoLineType.Vertical_Right:      return AwakenRuneStat.IsLineBonus(_HeroInfo.RuneSNList[2], _HeroInfo.RuneSNList[5], _HeroInfo.RuneSNList[8], NetDataContainer.Item_InfoList);
                case BingoLineType.Cross_Left:      return AwakenRuneStat.IsLineBonus(_HeroInfo.RuneSNList[0], _HeroInfo.RuneSNList[4], _HeroInfo.RuneSNList[8], NetDataContainer.Item_InfoList);
                case BingoLineType.Cross_Right:     return AwakenRuneStat.IsLineBonus(_HeroInfo.RuneSNList[2], _HeroInfo.RuneSNList[4], _HeroInfo.RuneSNList[6], NetDataContainer.Item_InfoList);
            }

            return false;
        }

        /// <summary>
        /// Full refresh without action animations. It first hides every line effect, then stores
        /// each slot's own bingo flag, then reruns the line pass for each non-empty slot. The flags
        /// go in first because SetBingoSlotAction reads IsBingo() to decide whether a slot may drop
        /// back to Idle.
        /// </summary>
        private void UpdateBingoState()
        {
            for (int i = 0; i < _LineAnimator.Length; ++i)
                UpdateLineState((BingoLineType)i, false, false);

            for (int i = 0; i < _AwakenRuneSlotList.Count; ++i)
                _AwakenRuneSlotList[i].SetBingo(IsBingoState(i));

            for (int i = 0; i < _AwakenRuneSlotList.Count; ++i)
            {
                // Empty slots are skipped, so a line effect only comes on for a line that passes
                // through at least one filled slot.
                if (_AwakenRuneSlotList[i].IsEmpty())
                    continue;
                UpdateBingoState(i, false);
            }
        }

        /// <summary>
        /// Refreshes every line through slot i: three lines for a corner, two for an edge slot,
        /// four for the centre. With action true, complete lines play their action animation and
        /// the bingo sound. For example, i = 3 touches Horizontal_Center and Vertical_Left; if
        /// neither is complete, bingo stays false and the slot itself is reset.
        /// </summary>
        private void UpdateBingoState(int i, bool action)
        {
            bool bingo = false;

            if (i == 0)
            {
                if (SetBingoState(BingoLineType.Horizontal_Top, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Vertical_Left, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Cross_Left, action))
                    bingo = true;
            }

            if (i == 1)
            {
                if (SetBingoState(BingoLineType.Horizontal_Top, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Vertical_Center, action))
                    bingo = true;
            }

            if (i == 2)
            {
                if (SetBingoState(BingoLineType.Horizontal_Top, action))
                    bingo = true;
                
                if (SetBingoState(BingoLineType.Vertical_Right, action))
                    bingo = true;
                
                if (SetBingoState(BingoLineType.Cross_Right, action))
                    bingo = true;
            }

            if (i == 3)
            {
                if (SetBingoState(BingoLineType.Horizontal_Center, action))
                    bingo = true;
                
                if (SetBingoState(BingoLineType.Vertical_Left, action))
                    bingo = true;
            }

            if (i == 4) 
            {
                if (SetBingoState(BingoLineType.Horizontal_Center, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Vertical_Center, action))
                    bingo = true;
                
                if (SetBingoState(BingoLineType.Cross_Left, action))
                    bingo = true;
                
                if (SetBingoState(BingoLineType.Cross_Right, action))
                    bingo = true;
            }

            if (i == 5)
            {
                if (SetBingoState(BingoLineType.Horizontal_Center, action))
                    bingo = true;
                
                if (SetBingoState(BingoLineType.Vertical_Right, action))
                    bingo = true;
            }

            if (i == 6)
            {
                if (SetBingoState(BingoLineType.Horizontal_Bottom, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Vertical_Left, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Cross_Right, action))
                    bingo = true;
            }

            if (i == 7)
            {
                if (SetBingoState(BingoLineType.Horizontal_Bottom, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Vertical_Center, action))
                    bingo = true;
            }

            if (i == 8)
            {
                if (SetBingoState(BingoLineType.Horizontal_Bottom, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Vertical_Right, action))
                    bingo = true;

                if (SetBingoState(BingoLineType.Cross_Left, action))
                    bingo = true;
            }

            // bingo is false here, so this call only returns slot i to Idle when its own bingo
            // flag is off; any complete line has already set the slot above.
            if (!bingo)
                SetBingoSlotAction(i, bingo, action);
        }

        /// <summary>
        /// Reads the cached flags and returns true when any line through slot i is complete.
        /// Indexes outside 0–8 give false.
        /// </summary>
        private bool IsBingoState(int i)
        {
            if (i == 0)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Top] ||
                    _BingoState[(int)BingoLineType.Vertical_Left] ||
                    _BingoState[(int)BingoLineType.Cross_Left])
                    return true;
            }

            if (i == 1)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Top] ||
                    _BingoState[(int)BingoLineType.Vertical_Center])
                    return true;
            }

            if (i == 2)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Top] ||
                    _BingoState[(int)BingoLineType.Cross_Right] ||
                    _BingoState[(int)BingoLineType.Vertical_Right])
                    return true;
            }

            if (i == 3)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Center] ||
                    _BingoState[(int)BingoLineType.Vertical_Left])
                    return true;
            }

            if (i == 4)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Center] ||
                    _BingoState[(int)BingoLineType.Vertical_Center] ||
                    _BingoState[(int)BingoLineType.Cross_Right] ||
                    _BingoState[(int)BingoLineType.Cross_Left])
                    return true;
            }

            if (i == 5)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Center] ||
                    _BingoState[(int)BingoLineType.Vertical_Right])
                    return true;
            }

            if (i == 6)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Bottom] ||
                    _BingoState[(int)BingoLineType.Cross_Right] ||
                    _BingoState[(int)BingoLineType.Vertical_Left])
                    return true;
            }

            if (i == 7)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Bottom] ||
                    _BingoState[(int)BingoLineType.Vertical_Center])
                    return true;
            }

            if (i == 8)
            {
                if (_BingoState[(int)BingoLineType.Horizontal_Bottom] ||
                    _BingoState[(int)BingoLineType.Cross_Left] ||
                    _BingoState[(int)BingoLineType.Vertical_Right])
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Shows or hides the line effect for type and updates its three slots from the cached
        /// flag. The return value lets the caller tell whether any line through a slot is complete.
        /// </summary>
        private bool SetBingoState(BingoLineType type, bool action)
        {
            if (_BingoState[(int)type])
            {
                UpdateLineState(type, true, action);
                BingoSlotAction(type, true, action);
                return true;
            }
            else
            {
                UpdateLineState(type, false, action);
                BingoSlotAction(type, false, action);
                return false;
            }
        }

        /// <summary>
        /// Applies the line's result to its three slots, using the same index sets as
        /// CalcBingoState.
        /// </summary>
        private void BingoSlotAction(BingoLineType type, bool isBingo, bool action)
        {
            if (type == BingoLineType.Horizontal_Top)
            {
                SetBingoSlotAction(0, isBingo, action);
                SetBingoSlotAction(1, isBingo, action);
                SetBingoSlotAction(2, isBingo, action);
            }
            else if (type == BingoLineType.Horizontal_Center)
            {
                SetBingoSlotAction(3, isBingo, action);
                SetBingoSlotAction(4, isBingo, action);
                SetBingoSlotAction(5, isBingo, action);
            }
            else if (type == BingoLineType.Horizontal_Bottom)
            {
                SetBingoSlotAction(6, isBingo, action);
                SetBingoSlotAction(7, isBingo, action);
                SetBingoSlotAction(8, isBingo, action);
            }
            else if (type == BingoLineType.Vertical_Left)
            {
                SetBingoSlotAction(0, isBingo, action);
                SetBingoSlotAction(3, isBingo, action);
                SetBingoSlotAction(6, isBingo, action);
            }
            else if (type == BingoLineType.Vertical_Center)
            {
                SetBingoSlotAction(1, isBingo, action);
                SetBingoSlotAction(4, isBingo, action);
                SetBingoSlotAction(7, isBingo, action);
            }
            else if (type == BingoLineType.Vertical_Right)
            {
                SetBingoSlotAction(2, isBingo, action);
                SetBingoSlotAction(5, isBingo, action);
                SetBingoSlotAction(8, isBingo, action);
            }
            else if (type == BingoLineType.Cross_Left)
            {
                SetBingoSlotAction(0, isBingo, action);
                SetBingoSlotAction(4, isBingo, action);
                SetBingoSlotAction(8, isBingo, action);
            }
            else if (type == BingoLineType.Cross_Right)
            {
                SetBingoSlotAction(2, isBingo, action);
                SetBingoSlotAction(4, isBingo, action);
                SetBingoSlotAction(6, isBingo, action);
            }
        }

        /// <summary>
        /// Empty slots never change state. On a complete line, the slot goes to SetIdle without
        /// action, or plays the bingo sound and SetAction with it. The sound is requested once per
        /// non-empty slot, so a full line asks for it three times.
        /// </summary>
        private void SetBingoSlotAction(int i, bool isBingo, bool action)
        {
            if (_AwakenRuneSlotList[i].IsEmpty())
                return;

            if (isBingo)
            {
                if (!action)
                {
                    _AwakenRuneSlotList[i].SetState(UIWidget_HeroInfo_AwakenRunSlot.SlotAnimState.SetIdle);
                }
                else
                {
                    Singleton<InGame.GameManagerInterface>.Instance.PlaySound(Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Rune_Bingo);
                    _AwakenRuneSlotList[i].SetState(UIWidget_HeroInfo_AwakenRunSlot.SlotAnimState.SetAction);
                }
            }
            else
            {
                // On an incomplete line, the slot returns to Idle only if no other line has marked
                // it, so a slot shared with a complete line keeps its highlight.
                if (!_AwakenRuneSlotList[i].IsBingo())
                    _AwakenRuneSlotList[i].SetState(UIWidget_HeroInfo_AwakenRunSlot.SlotAnimState.Idle);
            }
        }

        /// <summary>
        /// Hides the effect for an incomplete line. For a complete one, it shows the effect and
        /// starts the action or idle animator state, depending on action.
        /// </summary>
        private void UpdateLineState(BingoLineType type, bool enable, bool action)
        {
            _LineAnimator[(int)type].gameObject.SetActive(enable);
            if (enable)
                _LineAnimator[(int)type].GetComponent<Animator>().Play(action?"SetEffectLine_SetAction":"SetEffectLine_SetIdle");
        }

        /// <summary>
        /// Does nothing until a hero is set.
        /// </summary>
        public override void UpdateUI()
        {
            if (_HeroInfo == null)
                return;

            UpdateRuneList();
            UpdateRuneStatInfo();
        }

        private void UpdateRuneList()
        {
            for (int i = 0; i < _AwakenRuneSlotList.Count; ++i)
                _AwakenRuneSlotList[i].InitInfo(this, _HeroInfo, i);

            // The pre-increment gives the rune-type slots consecutive IDs: the first gets 40001
            // and the tenth 40010.
            int tempID = 40000;
            for (int i = 0; i < _RuneChangeSlotList.Count; ++i)
                _RuneChangeSlotList[i].InitInfo(_HeroInfo, ++tempID);
        }

        /// <summary>
        /// Opens the rune popup for the clicked slot, passing that slot's ID.
        /// </summary>
        public void OnRuneSelected(UIWidget_HeroInfo_AwakenRunSlot widget)
        {
            UIScreen_Popup.Show<UIPopupDialog_RuneTablePop>("UIPopupDialog_RuneTablePop", false, delegate(UIPopupDialog_RuneTablePop dlg)
            {
                dlg.InitInfo(_HeroInfo, widget._RuneSlotID);
            });
        }

        /// <summary>
        /// Fills two labels. The bonus label holds two localised lines: the number of bonus lines,
        /// then the total bonus value. The stat label lists each stat from
        /// TooltipAwakenRuneTable.Stat as its name, '+' and the value with two decimals, so 3.5
        /// shows as +3.50, with line breaks only between entries.
        /// </summary>
        private void UpdateRuneStatInfo()
        {
            StringBuilder stringBuilder = new StringBuilder();

            float totalValue = AwakenRuneStat.CalcLineBonus(_HeroInfo.RuneSNList, NetDataContainer.Item_InfoList);
            int bonusCount = AwakenRuneStat.GetLineBonusCount(_HeroInfo.RuneSNList, NetDataContainer.Item_InfoList);

            stringBuilder.Append(string.Format(DataManager.GetString("IDS_HEROINFOPOPUP12_title_6"), bonusCount));
            stringBuilder.Append("\n");
            stringBuilder.Append(string.Format(DataManager.GetString("IDS_HEROINFOPOPUP12_title_7"), totalValue));
            _Label_BonusStat.text = stringBuilder.ToString();

            StringBuilder statBuilder = new StringBuilder();
            List<TooltipData> dataList = TooltipAwakenRuneTable.Stat(_HeroInfo, -1);

            for (int i = 0; i < dataList.Count; ++i)
            {
                TooltipData data = dataList[i];
                statBuilder.Append(string.Format("{0} {1}{2}", Tooltip.GetStatName(data.type), "+", data.value1.ToString("F2")));

                if (i + 1 < dataList.Count)
                    statBuilder.Append("\n");
            }

            // With no stats, the label shows a localised fallback string instead of empty text.
            if (dataList.Count > 0)
                _Label_Stat.text = statBuilder.ToString();
            else
                _Label_Stat.text = DataManager.GetString("IDS_HEROINFOPOPUP12_title_8");
        }

        /// <summary>
        /// Handlers are keyed by this gameObject, which lets OnRemoveContentsUpdater drop all of
        /// them in one call.
        /// </summary>
        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Rune.Event.Rune_TablePop, gameObject, OnEvent_Rune_TablePop);
            UIContentsUpdater.Add(Contents_Rune.Event.Rune_TablePush, gameObject, OnEvent_Rune_TablePush);
            UIContentsUpdater.Add(Contents_Rune.Event.Rune_TableRemove, gameObject, OnEvent_Rune_TableRemove);
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
        }

        /// <summary>
        /// The guide step selects the fifth rune-type slot, index 4, so that list must already hold
        /// its slots.
        /// </summary>
        private void OnEvent_Guide_UIEvent(params object[] args)
        {
            Contents_Guide.GuideUIEvent uiEvent = (Contents_Guide.GuideUIEvent)args[0];

            if (uiEvent == Contents_Guide.GuideUIEvent.UIEvent_4012_OnButton_OpenRuneSwitch)
                _RuneChangeSlotList[4].OnButton_Selected();
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        /// <summary>
        /// args are the hero, the slot index and a serial number, and events for other heroes are
        /// ignored. Flags are rebuilt from the hero's current RuneSNList before the slot is emptied
        /// and the UI refreshed, so the following bingo pass reads fresh flags.
        /// </summary>
        private void OnEvent_Rune_TablePop(params object[] args)
        {
            HeroInfo heroInfo = args[0] as HeroInfo;
            int slotID = (int)args[1];
            long serialNum = (long)args[2];

            if (_HeroInfo.ID == heroInfo.ID)
            {
                BuildBingoState();
                _AwakenRuneSlotList[slotID].SetEmpty();
                UpdateUI();
                UpdateBingoState();
                Singleton<InGame.GameManagerInterface>.Instance.PlaySound(Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Rune_Remove);
            }
        }

        /// <summary>
        /// Refreshes the slot at once and plays its insert animation; the centre slot, index 4,
        /// gets its own equip sound. Bingo work waits for the animation callback: flags are
        /// rebuilt, the UI and per-slot flags are refreshed, then only lines through slotID replay
        /// with action, so only they flash and sound.
        /// </summary>
        private void OnEvent_Rune_TablePush(params object[] args)
        {
            HeroInfo heroInfo = args[0] as HeroInfo;
            int slotID = (int)args[1];
            long serialNum = (long)args[2];

            if (_HeroInfo.ID == heroInfo.ID)
            {
                _AwakenRuneSlotList[slotID].UpdateUI();
                _AwakenRuneSlotList[slotID].SetState(UIWidget_HeroInfo_AwakenRunSlot.SlotAnimState.Insert, delegate(AnimationClip clip)
                {
                    BuildBingoState();
                    UpdateUI();
                    for (int i = 0; i < _AwakenRuneSlotList.Count; ++i)
                        _AwakenRuneSlotList[i].SetBingo(IsBingoState(i));
                    UpdateBingoState(slotID, true);
                });

                if (slotID == 4)
                    Singleton<InGame.GameManagerInterface>.Instance.PlaySound(Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Rune_Equip_Big);
                else
                    Singleton<InGame.GameManagerInterface>.Instance.PlaySound(Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Rune_Equip);
            }
        }

        /// <summary>
        /// Bingo flags and line effects update at once, while the remove animation plays. UpdateUI
        /// runs only when that animation's callback fires, so slots and labels refresh after the
        /// animation ends.
        /// </summary>
        private void OnEvent_Rune_TableRemove(params object[] args)
        {
            HeroInfo heroInfo = args[0] as HeroInfo;
            int slotID = (int)args[1];
            long serialNum = (long)args[2];

            if (_HeroInfo.ID == heroInfo.ID)
            {
                BuildBingoState();
                UpdateBingoState();
                _AwakenRuneSlotList[slotID].SetState(UIWidget_HeroInfo_AwakenRunSlot.SlotAnimState.Remove, delegate(AnimationClip clip)
                {
                    UpdateUI();
                });
                Singleton<InGame.GameManagerInterface>.Instance.PlaySound(Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Rune_Remove);
            }
        }

        /// <summary>
        /// Builds the nine board slots in index order, cloning the big template for the centre and
        /// the regular one elsewhere. Each clone goes under its grid cell with unit scale at the
        /// cell's origin. The regular template is switched on while cloning so its clones start
        /// active, then hidden again.
        /// </summary>
        private void CreateRuneList()
        {
            _AwakenRuneSlot.gameObject.SetActive(true);
            for (int i = 0; i < 9; ++i)
            {
                GameObject clone = null;

                if (i == 4)
                    clone = Instantiate(_AwakenRuneSlot_Big.gameObject) as GameObject;
                else
                    clone = Instantiate(_AwakenRuneSlot.gameObject) as GameObject;
                UIWidget_HeroInfo_AwakenRunSlot cloneSlot = clone.GetComponent<UIWidget_HeroInfo_AwakenRunSlot>();
                cloneSlot.transform.parent = _Grid_RunePage[i];
                cloneSlot.transform.localScale = Vector3.one;
                cloneSlot.transform.localPosition = Vector3.zero;
                _AwakenRuneSlotList.Add(cloneSlot);
            }
            _AwakenRuneSlot.gameObject.SetActive(false);
        }

        /// <summary>
        /// Builds ten rune-type slots the same way under the change table, then Reposition lays
        /// them out. The count must cover index 4, which the guide event uses.
        /// </summary>
        private void CreateRuneTypeSlotList()
        {
            _Widget_RuneTypeSlot.gameObject.SetActive(true);
            for (int i = 0; i < 10; ++i)
            {
                GameObject clone = Instantiate(_Widget_RuneTypeSlot.gameObject) as GameObject;
                UIWidget_HeroInfo_RuneTypeSlot cloneSlot = clone.GetComponent<UIWidget_HeroInfo_RuneTypeSlot>();
                cloneSlot.transform.parent = _Grid_ChangeRune.transform;
                cloneSlot.transform.localScale = Vector3.one;
                cloneSlot.transform.localPosition = Vector3.zero;
                _RuneChangeSlotList.Add(cloneSlot);
            }
            _Widget_RuneTypeSlot.gameObject.SetActive(false);
            _Grid_ChangeRune.Reposition();
        }
    }
}
