/*
 * Shows one collection quest group: its name, four objective slots, background, reward and a
 * button to claim completion. Init reads the completion state from user data and from the quest
 * controller. InitComplete instead forces the completed view for an id looked up in the quest book
 * table. UpdateUI sets every visual from those two flags and passes the group row to each slot.
 * The claim button forwards to the parent dialog, and a quest-complete event rereads both flags
 * and redraws.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class UIWidget_Quest_Slot_CollectingGroup : UIWidgetBase
    {
        [SerializeField] private UIWidget_Quest_Slot_Collecting _Prefab_Slot;
        [SerializeField] private UITable                        _Table_Slot;
        [SerializeField] private UISprite _Sprite_BG1;
        [SerializeField] private UISprite _Sprite_BG2;

        [SerializeField] private UILabel _Label_QuestName;

        [SerializeField] private UIWidget_Slot_Hero     _Reward_Hero;
        [SerializeField] private UIWidget_Slot_Tactic   _Reward_Tactic;
        [SerializeField] private UISprite _Reward_Qustion;
        [SerializeField] private UIButton _Button_Reward_Get;
        [SerializeField] private UILabel _Label_Reward_Complete;

        [System.NonSerialized]
        public ExcelData.Data_QuestBook _Data;

        private bool _IsCompleteQuest;
        private bool _CanComplete;

        /// <summary>
        /// Filled once by CreateSlot with four slots, which are reused across Init calls.
        /// </summary>
        private List<UIWidget_Quest_Slot_Collecting> _SlotList = new List<UIWidget_Quest_Slot_Collecting>();
        
        private UIDialog_Quest_Collecting       _DlgParent;

        protected void CreateSlot()
        {
            // Slots are built only on the first call, so initializing the widget again adds no
            // more.
            if (_SlotList.Count > 0)
            {
                return;
            }

            _Prefab_Slot.gameObject.SetActive(true);
            // Always four slots; UpdateUI later gives each one its index, 0 to 3.
            for (int i = 0; i < 4; ++i)
            {
                GameObject slotObj                          = Entity.Spawn(_Prefab_Slot.transform).gameObject;
                UIWidget_Quest_Slot_Collecting comp         = slotObj.GetComponent<UIWidget_Quest_Slot_Collecting>();
                comp.transform.parent                       = _Table_Slot.transform;
                comp.transform.localScale                   = Vector3.one;
                comp.transform.localPosition                = Vector3.zero;
                _SlotList.Add(comp);
            }

            _Prefab_Slot.gameObject.SetActive(false);
            _Table_Slot.Reposition();
        }

        public void Init(UIDialog_Quest_Collecting parent, ExcelData.Data_QuestBook data)
        {
            CreateSlot();

            _DlgParent          = parent;
            _Data               = data;

            // _IsCompleteQuest decides the finished look; _CanComplete only decides whether the
            // claim button is enabled while the group is unfinished.
            _IsCompleteQuest    = NetCommon.NetDataContainer.UserInfo.Quest_List.IsComplete(_Data.Id);
            _CanComplete        = ContentsController.Quest.CanCompleteQuest(_Data.Id);

            UpdateUI();
        }

        public void InitComplete(UIDialog_Quest_Collecting parent, int id)
        {
            CreateSlot();

            _DlgParent      = parent;
            _Data           = ExcelData.DataManager.Data_QuestBook.Find(id);
            // On an unknown id it logs an error and returns before UpdateUI, leaving the previous
            // _Data and flags in place.
            if (null == _Data)
            {
                Debug.LogError(string.Format("퀘스트 아이디 찾기 실패{0}", id));
                return;
            }

            // Shown as done without checking user data, and the claim button cannot be enabled.
            _IsCompleteQuest    = true;
            _CanComplete        = false;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Sprite_BG1.gameObject.SetActive(false == _IsCompleteQuest);
            _Sprite_BG2.gameObject.SetActive(_IsCompleteQuest);


            _Reward_Qustion.gameObject.SetActive(false == _IsCompleteQuest);
            _Label_QuestName.text   = ExcelData.DataManager.GetString(_Data.Name);
            // Both reward slots are hidden first, and at most one is shown again below, depending
            // on the book type of the unlocked entry.
            _Reward_Hero.gameObject.SetActive(false);
            _Reward_Tactic.gameObject.SetActive(false);

            _Button_Reward_Get.gameObject.SetActive(false == _IsCompleteQuest);
            _Label_Reward_Complete.gameObject.SetActive(_IsCompleteQuest);

            for (int i = 0; i < _SlotList.Count; ++i)
            {
                _SlotList[i].Init(this, _Data, i);
            }

            // A completed group shows its unlocked hero or tactic in place of the question mark;
            // any other book type shows no reward slot.
            if (_IsCompleteQuest)
            {
                if (_Data.UnhiddenBookType == ExcelData.BookType.HeroBook)
                {
                    _Reward_Hero.gameObject.SetActive(true);
                    _Reward_Hero.Init(_Data.UnhiddenId, 1, 1, 0, 0);
                }
                else if (_Data.UnhiddenBookType == ExcelData.BookType.TacticBook)
                {
                    _Reward_Tactic.gameObject.SetActive(true);
                    _Reward_Tactic.Init(_Data.UnhiddenId, 1);
                }
            }
            else
            {
                Utililty.SetButtonEnable(_CanComplete, _Button_Reward_Get);
            }
        }

        public void OnButton_Selected()
        {
            _DlgParent.OnButtonQuestComplete(this);
            // Disables the button right after forwarding; it stays disabled until UpdateUI runs
            // again.
            Utililty.SetButtonEnable(false, _Button_Reward_Get);
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Quest.Event.Quest_Complete, gameObject, OnEvent_Quest_Complete);
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_Quest_Complete(params object[] args)
        {
            _IsCompleteQuest    = NetCommon.NetDataContainer.UserInfo.Quest_List.IsComplete(_Data.Id);
            _CanComplete        = ContentsController.Quest.CanCompleteQuest(_Data.Id);
            UpdateUI();
        }

        private void OnEvent_Guide_UIEvent(params object[] args)
        {
            // The first argument is cast to the guide event type. Only step 4003's complete button
            // is handled, and only by the group with quest id 30001, which then claims as if the
            // button had been pressed.
            Contents_Guide.GuideUIEvent guideuievent = (Contents_Guide.GuideUIEvent)args[0];
            switch (guideuievent)
            {
                case Contents_Guide.GuideUIEvent.UIEvent_4003_OnButton_Complete:
                    {
                        if (_Data.Id == 30001)
                        {
                            OnButton_Selected();
                        }
                    }
                    break;
            }
        }
    }
}
