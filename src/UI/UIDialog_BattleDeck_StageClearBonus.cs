/*
 * Shows the stage-clear reward popup for one deck: a nine-slot grid of rewards, the coin total, an
 * animated summoner experience bar, and a three-card bonus pick. InitDeckInfo fills the reward
 * grid, starts the experience animation and begins the bonus sequence. The sequence runs from
 * shuffle to click loop to a select state, driven by _CurrentState and coroutines timed to the
 * animation clip lengths. A bonus button stores its index and raises StageClearBonusSelected.
 * InitBonus then receives the won item, reveals it in the stored slot and refills the other two
 * cards. HideStageBonus sets the Finish state, so the sequence restarts from the shuffle on the
 * next InitDeckInfo.
 */
using ExcelData;
using NetCommon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_BattleDeck/UIDialog_BattleDeck_StageClearBonus")]
    public class UIDialog_BattleDeck_StageClearBonus : UIDialogPositionVisible
    {
        #region SerializeField
        [SerializeField]
        GameObject _Prefab_RewardItem_SlotItem;
        [SerializeField]
        UIGrid _Grid_RewardItem;
        [SerializeField]
        GameObject _Group_Coin;
		[SerializeField]
		UILabel _Label_RewardCoin;
		[SerializeField]
		UILabel _Label_RewardExp;

		[SerializeField]
        UIWidget_Slot_Item[] _Widget_BonusItem_SlotItem;
		[SerializeField]
		UIButton[] _Buttons;

		[SerializeField]
		Animator _StageClearBonusAnimation;
		[SerializeField]
		AnimationClip _AnimClip_Shuffle;
		[SerializeField]
		AnimationClip _AnimClip_ItemSelect;

		[SerializeField]
		UILabel _Label_SummonerName;
		[SerializeField]
		UIProgressBar _Progress_ExpCurrent;
		[SerializeField]
		UISprite _Sprite_ExpResult;

        #endregion
        /// <summary>
        /// PlayBonusAnimation uses both the member name and the numeric value of this enum.
        /// Animator states must be named like the members, and the "State_Type" parameter receives
        /// the numbers, for example 11 for State_Select2.
        /// </summary>
        [SerializeField]
        enum AnimationType
        {
            State_Ready = 0,
            State_Shuffle = 1,
			State_ClickLoop = 2 ,

            State_Select1 = 10 ,
            State_Select2 = 11 ,
            State_Select3 = 12 ,
            State_Finish = 20 ,
        }

        /// <summary>
        /// Starts as State_Ready, the enum's zero value. The first UpdateNextState call therefore
        /// begins the shuffle.
        /// </summary>
        AnimationType _CurrentState;

        #region Member
        private const int MAX_ITEMREWARDSLOT = 9;
          
        private ExcelData.Data_StageInstanceDungeon _DataIndun;
        private DeckInfo _DeckInfo;
        private List<UIWidget_Slot_Item> _ItemRewardList = new List<UIWidget_Slot_Item>();

        private int _RewardAdvancedHammer = 0;
        private int _RewardNormalHammer = 0;
        private List<ItemInfo> _RewardItems = null;
        private int[] _BonusItemList = null;
        private List<ItemInfo> _RewardItemsWaveTotal = null;
		private ItemInfo _BonusItem = null;
        private InGame.RPG_Player _RpgPlayer;
		/// <summary>
		/// Holds the bonus button index (0 to 2) from the click until InitBonus, which uses it to
		/// choose the slot to reveal.
		/// </summary>
		private int _BonusSelect = 0;
        #endregion
        #region Init
        public void InitDeckInfo(DeckInfo deckInfo, List<ItemInfo> rewardItems, int[] bonusItemList, int rewardAdvancedHammer, int rewardNormalHammer )
        {
            if(null != UIScreen_Popup.instance)
            {
                transform.parent = UIScreen_Popup.instance.transform;
                Show();
            }
            // Stops the shuffle, select and ExpUp coroutines left over from an earlier run before
            // the popup is filled again.
            StopAllCoroutines();
            // With these delegates the popup follows its parent's visibility; see OnParentShow and
            // OnParentHide.
            Parent._OnShowDelegate = OnParentShow;
            Parent._OnHideDelegate = OnParentHide;
            _DeckInfo = deckInfo;
            _DataIndun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(deckInfo.IndunID);

            _RewardAdvancedHammer = rewardAdvancedHammer;
            _RewardNormalHammer = rewardNormalHammer;
            _BonusItemList = bonusItemList;
            _RpgPlayer = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
            _RewardItems = rewardItems;
            _RewardItemsWaveTotal = _RpgPlayer.BattleInfo._RewardItemList;
            // The slots must exist and be emptied before CreateRewardItems writes into them by
            // index.
            CreateItemRewardSlot();
            CreateRewardItems();

            UpdateSummonerExp();

            UpdateUI();

            // From Ready or Finish this starts a new shuffle. While a select state is still set,
            // it does nothing.
            UpdateNextState();
        }

        private void CreateItemRewardSlot()
        {
            if( _ItemRewardList.Count == 0 )
            {
                // The prefab is switched on only while cloning, so the nine spawned slots start
                // active while the prefab itself stays hidden.
                _Prefab_RewardItem_SlotItem.SetActive(true);
                for (int i = 0; i < MAX_ITEMREWARDSLOT; ++i)
                {
                    GameObject slotItem = Entity.Spawn(_Prefab_RewardItem_SlotItem.transform).gameObject;

                    UIWidget_Slot_Item widget = slotItem.GetComponent<UIWidget_Slot_Item>();
                    widget.InitEmpty();
                    widget.transform.parent = _Grid_RewardItem.transform;
                    widget.transform.localScale = Vector3.one;
                    _ItemRewardList.Add(widget);
                }
                _Prefab_RewardItem_SlotItem.SetActive(false);
                _Grid_RewardItem.Reposition();
            }

            // Empties all nine slots on every call, so rewards from a previous stage never remain
            // shown.
            for (int i = 0; i < MAX_ITEMREWARDSLOT; ++i)
            {
                _ItemRewardList[i].InitEmpty();
            }
        }
        public void InitBonus( ItemInfo bonusItem )
        {
            if (null != UIScreen_Popup.instance)
            {
                transform.parent = UIScreen_Popup.instance.transform;
                Show();
            }
			_BonusItem = bonusItem;

			// Plays the select animation for the button recorded by OnButton_Bonus1 to 3. Any
			// other value of _BonusSelect starts nothing.
			if(_BonusSelect == 0)
			{
				StartCoroutine(StartSelectAnimationState(AnimationType.State_Select1,0));
			}else if( _BonusSelect == 1 )
			{
				StartCoroutine(StartSelectAnimationState(AnimationType.State_Select2,1));
			}else if( _BonusSelect == 2 )
			{
				StartCoroutine(StartSelectAnimationState(AnimationType.State_Select3,2));
			}
        }
        #endregion

		private void OnParentShow(UIBase ui)
		{
			
			// When the parent appears, the popup reappears only if the bonus sequence is not
			// finished.
			if( _CurrentState != AnimationType.State_Finish )
			{
				Show();
			}else{
				Hide();
			}
		}

		private void OnParentHide(UIBase ui)
		{
			Hide();
			
		}
		

		public void HideStageBonus()
		{
			Hide();
			// The state is set to Finish before the coroutines are stopped. A later parent show
			// then keeps the popup hidden, and the next UpdateNextState restarts from the shuffle.
			_CurrentState = AnimationType.State_Finish;
			StopAllCoroutines();
		}

        #region Callback
        protected override void OnShowUI()
        {
            if (null == Parent)
            {
                return;
            }
            // Showing the popup while its parent is hidden undoes itself right away.
            if (false == Parent.IsShow())
            {
                Hide();
            }
        }
        protected override void OnHideUI()
        {
        }
        #endregion

        #region Bonus Animation
        private void UpdateNextState()
        {
            if (_DeckInfo == null)
                return;

            // Finish leads back to a new shuffle, so the same popup can run again for a later
            // stage clear.
            if (_CurrentState == AnimationType.State_Ready || _CurrentState == AnimationType.State_Finish )
            {
				SetBonusItems();
				StartCoroutine( StartSuffleState() );
            }
            else if (_CurrentState == AnimationType.State_Shuffle )
            {
				StartCoroutine(StartClickLoopState());
            }
        }


		IEnumerator StartSuffleState()
		{
            _StageClearBonusAnimation.gameObject.SetActive(true);

            // The sound plays only when the parent is visible, so hidden popups stay silent.
            if( Parent.IsShow() )
                InGame.GameManagerInterface.Instance.PlaySound(InGame.GameConstData.Instance.InGameEffectList.Sound_Bonus_Reward_Start);

			EnableBonusButton(false);
			_CurrentState = AnimationType.State_Shuffle;
			PlayBonusAnimation(AnimationType.State_Shuffle);
			// After one shuffle clip, UpdateNextState sees State_Shuffle and moves to the click
			// loop.
			yield return new WaitForSeconds(_AnimClip_Shuffle.length);
            UpdateNextState();
		}
		
		IEnumerator StartClickLoopState()
		{
			// The bonus buttons accept clicks only in the click loop. Every other state turns
			// their colliders off.
			EnableBonusButton(true);
			_CurrentState = AnimationType.State_ClickLoop;
			PlayBonusAnimation(AnimationType.State_ClickLoop);
			yield break;
		}

		IEnumerator StartSelectAnimationState( AnimationType type , int buttonID)
		{
            if( Parent.IsShow() )
                InGame.GameManagerInterface.Instance.PlaySound(InGame.GameConstData.Instance.InGameEffectList.Sound_Bonus_Reward_Open);

            EnableBonusButton(false);
			_CurrentState = type;
			// The won item is placed into its slot before the reveal animation starts playing.
			ChangeBonusItemSlot(buttonID);
			PlayBonusAnimation(type);
			yield return new WaitForSeconds(_AnimClip_ItemSelect.length);
			// UpdateNextState has no branch for select states, so the sequence stops here until
			// HideStageBonus or a reset changes the state.
			UpdateNextState();
		}
        #endregion

        #region Handler
		public void OnButton_Bonus1()
		{
			_BonusSelect = 0;
			// This only records the choice and raises the event with the deck, stage id and
			// hell-mode flag. The card changes later, when InitBonus is called.
			UIEventCallback.EventCall(UIEvent.StageClearBonusSelected, _DeckInfo,_RpgPlayer.BattleInfo.createInfo.stageID , _RpgPlayer.BattleInfo.createInfo.isHellMode);
		}

		public void OnButton_Bonus2()
		{
			_BonusSelect = 1;
			UIEventCallback.EventCall(UIEvent.StageClearBonusSelected,_DeckInfo,_RpgPlayer.BattleInfo.createInfo.stageID,_RpgPlayer.BattleInfo.createInfo.isHellMode);
		}

		public void OnButton_Bonus3()
		{
			_BonusSelect = 2;
			UIEventCallback.EventCall(UIEvent.StageClearBonusSelected,_DeckInfo,_RpgPlayer.BattleInfo.createInfo.stageID,_RpgPlayer.BattleInfo.createInfo.isHellMode);
		}
        #endregion

        #region Updater

        protected override void OnStartUI()
        {
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageStart, gameObject, OnEvent_BattleDeck_RPG_StageStart);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageClearBonus, gameObject, OnEvent_BattleDeck_RPG_StageClearBonus);
        }
        
        protected override void OnDestroyUI()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_BattleDeck_RPG_StageStart(params object[] args )
        {
            if (_DeckInfo == null)
                return;

            DeckInfo deckInfo = (DeckInfo)args[0];

            // Only a stage start for this popup's own deck id hides it. Events for other decks are
            // ignored.
            if (_DeckInfo.ID == deckInfo.ID )
            {
                Hide();
            }
        }

        public void OnEvent_BattleDeck_RPG_StageClearBonus(params object[] args )
        {
            if (_DeckInfo == null)
                return;

            DeckInfo deckInfo = (DeckInfo)args[0];
            if (_DeckInfo.ID == deckInfo.ID)
            {
                
            }
        }

        public override void UpdateUI()
        {
            if (_DeckInfo == null)
                return;
            int rewardCoin = _RpgPlayer.BattleInfo._RewardCoinTotal;

            // Farming dungeons hide the coin group. CreateRewardItems shows the coin gain as an
            // item slot instead.
            if (_DataIndun.DungeonType == DungeonType.Farming )
            {
                _Group_Coin.SetActive(false);
            }
            else
            {
                _Group_Coin.SetActive(true);
                _Label_RewardCoin.text = rewardCoin.ToString();
            }
        }

		void UpdateSummonerExp()
		{
			StartCoroutine("ExpUp");
		}

		IEnumerator ExpUp()
		{
			int step = 10;
			int expStart = Contents_BattleDeck.SummonerExpBefore;
			int expAdd = NetCommon.NetDataContainer.UserInfo.Exp - Contents_BattleDeck.SummonerExpBefore;
			
			// The experience gain is split into 10 equal float steps, 0.1 seconds apart. For
			// example, a gain of 50 starting from 100 shows totals of 105, 110, and so on up to
			// 150.
			float deltaExp = (float)expAdd / (float)step;						//10번에 걸쳐 증가할 값
			
			_Label_RewardExp.text = string.Format("+{0}",expAdd);
			
			float curExp = 0f;
			WaitForSeconds wait = new WaitForSeconds(0.1f);
			for (int i = 0; i < step; ++i)
			{
				curExp += deltaExp;
				int lv = ExcelData.DataManager.GetSummonerLv( expStart + (int)curExp );
				_Label_SummonerName.text = string.Format(ExcelData.DataManager.GetString("IDS_RESULT_title_2"),lv);

				Data_LvUpSummoner curLvData = DataManager.Data_LvUpSummoner.Find(lv, false);
				Data_LvUpSummoner nextLvData = DataManager.Data_LvUpSummoner.Find(lv + 1, false);
				// At the last level no next row exists, so the animation stops and the bar keeps
				// its last value.
				if(nextLvData == null)
				{
					break;
				}
				// The bar shows progress within the current level. With a level starting at 100,
				// the next at 200 and a current total of 150, cur = 50, max = 100 and the value is
				// 0.5.
				float cur = expStart + curExp - curLvData.Exp;
				float max = nextLvData.Exp - curLvData.Exp;
				
				_Progress_ExpCurrent.value = cur / max;

				// The result sprite shows the final experience in the current level, capped at
				// max. After a level-up inside the animation it is simply full.
				float resultCur = Mathf.Min(max,(float)NetDataContainer.UserInfo.Exp - curLvData.Exp);
				_Sprite_ExpResult.fillAmount = resultCur / max;
				yield return wait;
			}
		}

        private void CreateRewardItems()
        {
            int slot = 0;
            if (_DataIndun.DungeonType == DungeonType.Farming )
            {
                // In farming, the coin gain is the current coin total minus the total saved before
                // the stage. The gem count comes from the farming-complete packet data.
                int rewardCoin = NetDataContainer.UserInfo.Coin - Contents_BattleDeck.StageCompleteCoinBefore;
                int rewardGem = NetDataContainer.GetData<S2C_Deck_Indun_Farming_Complete>(PacketType.Deck_Indun_Farming_Complete).RewardRuby;

                if (rewardCoin > 0)
                {
                    UIWidget_Slot_Item slotItem = _ItemRewardList[slot++];
                    slotItem.InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(90000, 0)), rewardCoin);
                }
                if (rewardGem > 0)
                {
                    UIWidget_Slot_Item slotItem = _ItemRewardList[slot++];
                    slotItem.InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(80000, 0)), rewardGem);
                }
            }
            // At most one hammer slot is added, with count 1. The advanced hammer takes priority
            // when both counts are positive.
            if( _RewardAdvancedHammer > 0 )
            {
                UIWidget_Slot_Item slotItem = _ItemRewardList[slot++];
                slotItem.InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(80003, 0)),1);
            }
            else if( _RewardNormalHammer > 0 )
            {
                UIWidget_Slot_Item slotItem = _ItemRewardList[slot++];
                slotItem.InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(80002, 0)), 1);
            }
            // Stage rewards come first and then the wave totals, together filling the slots up to
            // the nine-slot limit. For example, one hammer slot plus ten stage items fills slots 1
            // to 8 with the first eight items and skips the wave totals.
            for (int i = 0; i < _RewardItems.Count; ++i)
            {
                if (slot >= MAX_ITEMREWARDSLOT)
                    break;

                ItemInfo item = _RewardItems[i];

                UIWidget_Slot_Item slotItem = _ItemRewardList[slot++];
                slotItem.InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(item.ID, item.Grade)), item.Count);
            }
            for (int i = 0; i < _RewardItemsWaveTotal.Count; ++i)
            {
                if (slot >= MAX_ITEMREWARDSLOT)
                    break;

                ItemInfo item = _RewardItemsWaveTotal[i];

                UIWidget_Slot_Item slotItem = _ItemRewardList[slot++];
                slotItem.InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(item.ID,item.Grade)), item.Count);
            }

            for (int i = 0; i < MAX_ITEMREWARDSLOT - slot; ++i)
            {
                UIWidget_Slot_Item slotItem = _ItemRewardList[slot++];
                slotItem.InitEmpty();
            }
        }

        private void SetBonusItems()
        {
            // Each bonus id is shown with the grade and maximum count from the stage's bonus
            // reward row. If the row is missing, the error is logged and the cards keep their old
            // contents.
            Data_StageInfoBase stageInfo =  DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(_DeckInfo.IndunID, _DeckInfo.RecentStageID));
            Data_StageItemReward rewardInfo = DataManager.Data_StageItemReward.Find(stageInfo.Bonus);

            if (null == rewardInfo)
            {
                Debug.LogError(string.Format("보너스 데이터 아이디 검색 실패 {0}", stageInfo.Bonus));
                return;
            }

            List<ItemInfo> rewardItemList = new List<ItemInfo>();
            for (int i = 0; i < _BonusItemList.Length; ++i)
            {
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.ID = _BonusItemList[i];
                itemInfo.Grade = rewardInfo.GetGrade(itemInfo.ID);
                itemInfo.Count = rewardInfo.GetMaxCount(itemInfo.ID);
                rewardItemList.Add(itemInfo);
            }

            // Exactly three cards are filled, so _BonusItemList needs at least three ids.
            for (int i = 0; i < 3; ++i )
            {
                _Widget_BonusItem_SlotItem[i].InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(rewardItemList[i].ID, rewardItemList[i].Grade)), rewardItemList[i].Count);
            }
        }

		private void EnableBonusButton( bool e )
		{
			for(int i = 0 ; i < _Buttons.Length; ++i )
			{
				// Turning off only the colliders blocks clicks while the buttons stay visible
				// during the animations.
				_Buttons[i].collider.enabled = e;
			}
		}
		
		private void ChangeBonusItemSlot( int slot )
		{
			if( _BonusItem == null || _RewardItems == null )
				return;
			// The won item goes into the chosen slot. The other two slots take, in list order, the
			// bonus ids that differ from it. For example, with ids [A, B, C], won item B and slot
			// 0, slot 0 shows B, slot 1 shows A and slot 2 shows C.
			_Widget_BonusItem_SlotItem[slot].InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(_BonusItem.ID, _BonusItem.Grade)), _BonusItem.Count);

            var stageInfo =  DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(_DeckInfo.IndunID, _DeckInfo.RecentStageID));
            if (stageInfo == null)
                return;

            Data_StageItemReward rewardInfo = DataManager.Data_StageItemReward.Find(stageInfo.Bonus);
            List<ItemInfo> rewardItemList = new List<ItemInfo>();
            for( int i =0 ; i < 3; ++i )
            {
                if (_BonusItemList[i] == _BonusItem.ID)
                    continue;
 
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.ID = _BonusItemList[i];
                itemInfo.Count = rewardInfo.GetMaxCount(itemInfo.ID);
                itemInfo.Grade = rewardInfo.GetGrade(itemInfo.ID);
                rewardItemList.Add(itemInfo);
            }

            for( int i = 0 ; i < 3; ++i )
            {
                if (i == slot )
                    continue;

                // If the won id appears more than once in the list, too few replacements remain.
                // The error is then logged and that slot keeps its shuffled item.
                if (rewardItemList.Count == 0 )
                {
                    Debug.LogError("스테이지 클리어 보너스 아이템 정보 구성을 다시 확인해야 함");
                    continue;
                }

                _Widget_BonusItem_SlotItem[i].InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(rewardItemList[0].ID,rewardItemList[0].Grade)), rewardItemList[0].Count);
                rewardItemList.RemoveAt(0);
            }
		}

        private void PlayBonusAnimation(AnimationType type)
        {
            // Playing the state by name starts the clip at once, and the integer parameter lets
            // the animator's transitions follow the same state.
            _StageClearBonusAnimation.Play(type.ToString());
            _StageClearBonusAnimation.SetInteger("State_Type", (int)type);
        }
        #endregion
    }
}
