/*
 * Shows one achievement-style mission quest with the same finished, claimable and in-progress
 * states as the daily slot. Init stores the parent dialog, the running info and the table rows for
 * the id. UpdateUI rereads both state flags each time it runs, so the quest-complete event only
 * needs to call it. Claiming is forwarded to the parent dialog together with this slot.
 */
using UnityEngine;

namespace UI
{
    public class UIWidget_Quest_Slot_Mission : UIWidgetBase
    {
        [SerializeField] private UISprite[]  _Sprite_BG;

        [SerializeField] private UILabel    _Label_QuestName;
        [SerializeField] private UILabel    _Label_QuestDesc;
        [SerializeField] private UISprite   _Sprite_QuestIcon;
        [SerializeField] private UILabel    _Reward_Exp;
        [SerializeField] private UILabel    _Reward_Coin;
        [SerializeField] private UILabel    _Reward_Ruby;
        [SerializeField] private UILabel[]  _Label_Running_Condition;

        [SerializeField] private UIButton   _Button_GetReward;
        [SerializeField] private GameObject _Group_CompleteState;
        [SerializeField] private GameObject _Group_RunningState;
        /// <summary>
        /// Running info for the id as of Init; UpdateUI does not refresh it.
        /// </summary>
        [HideInInspector]
        public NetCommon.QuestInfo         _Info;

        private ExcelData.Data_QuestAchievement _Data;
        private ExcelData.Data_QuestReward      _DataReward;

        private bool _IsCompleteQuest;
        private bool _CanComplete;

        private UIDialog_Quest_Mission _DlgParent;

        public void Init( UIDialog_Quest_Mission parent,int id)
        {
            _DlgParent  = parent;
            // Fetched before the table check, so it is set even when the id is missing from the
            // table.
            _Info = NetCommon.NetDataContainer.UserInfo.Quest_List.FindRunningInfo(id);

            _Data       = ExcelData.DataManager.Data_QuestAchievement.Find(id);
            // A missing table row logs an error and skips both the reward lookup and UpdateUI.
            if (null == _Data)
            {
                Debug.LogError(string.Format("퀘스트 아이디 찾기 실패{0}", id));
                return;
            }

            _DataReward = ExcelData.DataManager.Data_QuestReward.Find(id);

            UpdateUI();
        }

        public override void UpdateUI()
        {
            // The flags are recomputed here rather than in Init, so every redraw reflects the
            // current user data.
            _IsCompleteQuest    = NetCommon.NetDataContainer.UserInfo.Quest_List.IsComplete(_Data.Id);
            _CanComplete        = ContentsController.Quest.CanCompleteQuest(_Data.Id);

            _Sprite_BG[0].gameObject.SetActive(false == _IsCompleteQuest);
            _Sprite_BG[1].gameObject.SetActive(_IsCompleteQuest);

            _Label_QuestName.text           = ExcelData.DataManager.GetString(_Data.Name);
            _Label_QuestDesc.text           = ExcelData.DataManager.GetString(_Data.Desc);
            _Sprite_QuestIcon.spriteName    = _Data.Icon;
            _Sprite_QuestIcon.SetDirty();
            _Group_CompleteState.gameObject.SetActive(_IsCompleteQuest);

            // An unfinished mission shows either the claim button or the progress group; a
            // finished one shows neither.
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
                // Progress numbers are updated only while the mission is neither finished nor
                // claimable.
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
            // N0 adds group separators; for example, 12500 shows as 12,500 under an English
            // culture.
            _Reward_Exp.text    = _DataReward.SummonerExp.ToString("N0");
            _Reward_Coin.text   = _DataReward.Coin.ToString("N0");
            _Reward_Ruby.text   = _DataReward.Ruby.ToString("N0");
        }

        public void OnButton_Selected()
        {
            _DlgParent.OnButtonQuestComplete(this);
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Quest.Event.Quest_Complete, gameObject, OnEvent_Quest_Complete);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void PlayEffectQuestComplete()
        {
            UIEffectList.PlayInfo effectInfo = Utility.Singleton<InGame.GameConstData>.Instance.UIEffectList.questComplete;
            PlayEffect(effectInfo.prefabPath, effectInfo.duration, effectInfo.offset, _Sprite_QuestIcon.transform, effectInfo.delay);
        }

        public void OnEvent_Quest_Complete(params object[] args)
        {
            UpdateUI();
            
        }
    }

}
