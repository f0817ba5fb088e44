/*
 * Shows one daily quest, with its name, description, icon and rewards, in one of three states:
 * finished, claimable or in progress. Init treats the quest as finished when its id is in the
 * user's completed daily list, asks the quest controller whether it can be completed, then
 * redraws. The claim button raises a daily-quest-complete UI event with the quest id instead of
 * calling the parent dialog. It subscribes to no events, so its state changes only when Init runs
 * again.
 */
using UnityEngine;

namespace UI
{
    public class UIWidget_Quest_Slot_Daily : UIWidgetBase
    {
        /// <summary>
        /// Index 0 is the unfinished background and index 1 the finished one.
        /// </summary>
        [SerializeField] private UISprite[]     _Sprite_BG;

        [SerializeField] private UILabel        _Label_QuestName;
        [SerializeField] private UISprite       _Sprite_QuestIcon;
        [SerializeField] private UILabel        _Label_QuestDesc;
        [SerializeField] private UILabel        _Reward_Exp;
        [SerializeField] private UILabel        _Reward_Coin;
        [SerializeField] private UILabel        _Reward_Ruby;
        /// <summary>
        /// Index 0 shows the current progress and index 1 the objective count.
        /// </summary>
        [SerializeField] private UILabel[]      _Label_Running_Condition;

        [SerializeField] private UIButton       _Button_GetReward;
        [SerializeField] private GameObject     _Group_CompleteState;
        [SerializeField] private GameObject     _Group_RunningState;
        

        private ExcelData.Data_QuestDaily       _Data;
        private ExcelData.Data_QuestReward      _DataReward;

        private bool                            _IsCompleteQuest;
        private bool                            _CanComplete;

        private UIDialog_Quest_Daily            _DlgParent;

        public void Init(UIDialog_Quest_Daily parent, ExcelData.Data_QuestDaily data)
        {
            _DlgParent      = parent;
            // A null result means the quest is not in the completed daily list, so it is still
            // open.
            NetCommon.QuestInfo info = NetCommon.NetDataContainer.UserInfo.Quest_DailyCompleteList.InfoList.Find(delegate(NetCommon.QuestInfo _data) { return _data.ID == data.Id; });
            
            _Data               = data;
            // The reward row is looked up with the same id as the quest.
            _DataReward         = ExcelData.DataManager.Data_QuestReward.Find(data.Id);
            _IsCompleteQuest    = (null != info);
            _CanComplete        = ContentsController.Quest.CanCompleteQuest(data.Id);

            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Sprite_BG[0].gameObject.SetActive(false == _IsCompleteQuest);
            _Sprite_BG[1].gameObject.SetActive(_IsCompleteQuest);

            _Label_QuestName.text           = ExcelData.DataManager.GetString(_Data.Name);
            _Label_QuestDesc.text           = ExcelData.DataManager.GetString(_Data.Desc);
            _Sprite_QuestIcon.spriteName    = _Data.Icon;
            _Sprite_QuestIcon.SetDirty();
            _Group_CompleteState.gameObject.SetActive(_IsCompleteQuest);

            // An unfinished quest shows either the claim button or the progress group, never both;
            // a finished quest shows neither.
            if (false == _IsCompleteQuest)
            {
                _Button_GetReward.gameObject.SetActive(_CanComplete);
                _Group_RunningState.gameObject.SetActive(false == _CanComplete);
            }
            else
            {
                _Button_GetReward.gameObject.SetActive(false);
                _Group_RunningState.gameObject.SetActive(false);
            }

            UpdateRewardItem();

            if (_IsCompleteQuest)
            {
                
            }
            else if (false == _CanComplete)
            {
                // Progress numbers are refreshed only while the quest is in progress, so a
                // claimable quest's labels keep whatever they last held.
                UpdateRunningCondition();
            }

        }

        private void UpdateRunningCondition()
        {
            _Label_Running_Condition[0].text    = QuestConditionDictionary.GetQuestCurrentCondition(_Data).ToString();
            _Label_Running_Condition[1].text    = _Data.ObjectiveCount.ToString();
        }

        private void UpdateRewardItem()
        {
            // Reward amounts are printed without group separators.
            _Reward_Exp.text    = _DataReward.SummonerExp.ToString();
            _Reward_Coin.text   = _DataReward.Coin.ToString();
            _Reward_Ruby.text   = _DataReward.Ruby.ToString();
        }

        public void PlayEffectQuestComplete()
        {
            UIEffectList.PlayInfo effectInfo = Utility.Singleton<InGame.GameConstData>.Instance.UIEffectList.questComplete;
            // Plays the shared quest-complete effect on the icon, using the prefab, duration,
            // offset and delay from the constant data.
            PlayEffect(effectInfo.prefabPath, effectInfo.duration, effectInfo.offset, _Sprite_QuestIcon.transform, effectInfo.delay);
        }

        public void OnButton_Selected()
        {
            UIEventCallback.EventCall(UIEvent.DailyQuest_Complete, _Data.Id);
        }
    }
}
