/*
 * Play-info panel for non-camp dungeon runs. It shows a per-frame countdown, a reward item count,
 * and animated reward slots that pop into a grid after each wave clear. A wave clear merges
 * rewards into the player's BattleInfo by item ID, then a coroutine spawns one slot per item with
 * delays, counts each item into _RewardItemList, and finally despawns every slot. Subscriptions
 * are made in OnAwakeUI, so events arrive even while the dialog is hidden. In camp mode the timer
 * is replaced by text and the item info is hidden.
 */
using ExcelData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_PlayInfo_Special")]
    public class UIDialog_InGame_PlayInfo_Special : UIDialogBase
    {
        [SerializeField]
        GameObject _Group_ItemInfo;

        [SerializeField]
        UILabel _Label_ItemCount;

        [SerializeField]
        UILabel _Label_IndunName;

        [SerializeField]
        UILabel _Label_IndunTime;

        [SerializeField]
        UISprite _Sprite_TimerIcon;

        [SerializeField]
        GameObject _Group_ItemReward;

        [SerializeField]
        GameObject _Prefab_ItemReward;

        [SerializeField]
        UIGrid _Grid_ItemReward;

        [SerializeField]
        GameObject _Group_WaveEffect;

        [SerializeField]
        UILabel _Label_WaveEffect;

        NetCommon.DeckInfo _DeckInfo;

        ExcelData.Data_StageInstanceDungeon _IndunData;

        ExcelData.Data_StageInfoBase _StageData;

        InGame.RPG_Player _RPGPlayer;

        /// <summary>
        /// Seconds to wait after a wave clear before the first reward slot appears.
        /// </summary>
        [SerializeField]
        float _ItemGet_Delay = 1.0f;

        /// <summary>
        /// Seconds between consecutive reward slots.
        /// </summary>
        [SerializeField]
        float _ItemGet_Interval = 0.1f;

        /// <summary>
        /// Seconds after the last slot before all slots are removed.
        /// </summary>
        [SerializeField]
        float _ItemGet_RemoveDelay = 0.1f;

        /// <summary>
        /// Counts every item shown by the animation, one entry per item with no merging by ID; its
        /// Count drives _Label_ItemCount.
        /// </summary>
        public List<NetCommon.ItemInfo> _RewardItemList = new List<NetCommon.ItemInfo>();

        public void SetDeckInfo(NetCommon.DeckInfo deckInfo)
        {
            _RewardItemList.Clear();
            _DeckInfo = deckInfo;
            _IndunData = ExcelData.DataManager.Data_StageInstanceDungeon.Find(deckInfo.IndunID);
            _StageData = ExcelData.DataManager.GetStageInfo<ExcelData.Data_StageInfoBase>(new ExcelData.TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));
            _RPGPlayer = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(deckInfo.ID);
            _Group_WaveEffect.SetActive(false);
            // Clears any slots left in the grid from an earlier deck or animation.
            RemoveAll();
            UpdateUI();
        }

        protected override void OnShowUI()
        {
            // The template stays inactive and is switched on only briefly while cloning in
            // AddItemEffect.
            _Prefab_ItemReward.SetActive(false);
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if(null == this._DeckInfo)
            {
                return;
            }

            if(this._RPGPlayer.BattleInfo.createInfo.isCampMode)
            {
                _Label_IndunTime.text = ExcelData.DataManager.GetString("IDS_MAINMENU_101");
                _Group_ItemInfo.SetActive(false);
                _Sprite_TimerIcon.gameObject.SetActive(false);
            }
            else
            {
                _Label_IndunName.text = DataManager.GetString(_IndunData.Name);
                // Item info is hidden for Mining dungeons only.
                _Group_ItemInfo.SetActive(_IndunData.DungeonType != DungeonType.Mining);
                _Sprite_TimerIcon.gameObject.SetActive(true);
                _Label_ItemCount.text = _RewardItemList.Count.ToString();
            }
        }

        /// <summary>
        /// Runs every frame outside camp mode. Remaining time is LimitTime minus the truncated
        /// battleTimer: 300 - (int)125.7 = 175, shown as "02:55".
        /// </summary>
        public void Update()
        {
            if(null == _DeckInfo || _RPGPlayer.BattleInfo.createInfo.isCampMode)
            {
                return;
            }

            int remainTime = _StageData.LimitTime - (int)_RPGPlayer.BattleInfo.battleTimer;
            _Label_IndunTime.text = string.Format("{0:D2}:{1:D2}", remainTime / 60, remainTime % 60);
        }

        void AddItemInfo(List<NetCommon.ItemInfo> rewardItem)
        {
            // A coroutine cannot start on an inactive object, so the animation is skipped. The
            // caller has already merged the rewards into BattleInfo, but this panel's count does
            // not grow.
            if(false == gameObject.activeInHierarchy)
            {
                return;
            }

            StartCoroutine(AddItemEffect(rewardItem));
        }

        IEnumerator AddItemEffect(List<NetCommon.ItemInfo> rewardItem)
        {
            yield return new WaitForSeconds(this._ItemGet_Delay);

            List<GameObject> addList = new List<GameObject>();
            for (int i = 0; i < rewardItem.Count; i++)
            {
                _RewardItemList.Add(rewardItem[i]);
                // The template is activated so the spawned clone starts active, then deactivated
                // again after the clone is set up.
                _Prefab_ItemReward.SetActive(true);
                GameObject go = Entity.Spawn(_Prefab_ItemReward.transform).gameObject;
                addList.Add(go);
                // Each clone is parented under the grid with position and scale reset, and
                // Reposition then lays the grid out again.
                go.transform.parent = _Grid_ItemReward.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<UIWidget_Slot_Item>().InitItemInfo(rewardItem[i].ID, rewardItem[i].Grade, rewardItem[i].Count);
                UIPlayTween tween = go.GetComponent<UIPlayTween>();
                
                _Prefab_ItemReward.SetActive(false);
                _Label_ItemCount.text = _RewardItemList.Count.ToString();

                _Grid_ItemReward.Reposition();

                yield return new WaitForSeconds(_ItemGet_Interval);
            }

            yield return new WaitForSeconds(_ItemGet_RemoveDelay);

            RemoveAll();
        }

        /// <summary>
        /// Takes child 0 each time, with the count read beforehand, so the loop works whether or
        /// not Despawn unparents the slot. DetachChildren then unparents anything still attached.
        /// </summary>
        void RemoveAll()
        {
            int childCount = _Grid_ItemReward.transform.childCount;
            for (int i = 0; i < childCount; ++i)
            {
                Entity.Despawn(_Grid_ItemReward.transform.GetChild(0));
                _Grid_ItemReward.Reposition();
            }

            _Grid_ItemReward.transform.DetachChildren();
        }

        protected override void OnAwakeUI()
        {
            base.OnAwakeUI();
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveStart, gameObject, OnEvent_BattleDeck_RPG_StageWaveStart);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveClear, gameObject, OnEvent_BattleDeck_RPG_StageWaveClear);
        }

        protected override void OnAddContentsUpdater()
        {
        }

        protected override void OnRemoveContentsUpdater()
        {
        }

        public void OnEvent_BattleDeck_RPG_StageWaveClear(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = args[0] as NetCommon.DeckInfo;
            NetCommon.S2C_Deck_Indun_Wave_Complete waveComplete = args[1] as NetCommon.S2C_Deck_Indun_Wave_Complete;

            if (null == this._DeckInfo || deckInfo.ID != this._DeckInfo.ID)
            {
                return;
            }

            _RPGPlayer.BattleInfo._RewardCoinTotal += (waveComplete.Coin - Contents_BattleDeck.WaveRewardCoinBefore);

            int addCount = waveComplete.RewardItemList.Count;
            for (int i = 0; i < addCount; i++)
            {
                // Merges by item ID: if BattleInfo holds ID 7 with count 3 and the wave gives ID 7
                // with count 2, the entry becomes 5. A new ID adds the server's item object
                // itself.
                NetCommon.ItemInfo exItem = _RPGPlayer.BattleInfo._RewardItemList.Find((NetCommon.ItemInfo item) => { return item.ID == waveComplete.RewardItemList[i].ID; });
                if(null != exItem)
                {
                    exItem.Count += waveComplete.RewardItemList[i].Count;
                }
                else
                {
                    _RPGPlayer.BattleInfo._RewardItemList.Add(waveComplete.RewardItemList[i]);
                }
            }

            // The animation receives the wave's own list, not the merged BattleInfo totals.
            AddItemInfo(waveComplete.RewardItemList);
            UpdateUI();
        }

        public void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
        {
            NetCommon.DeckInfo deckInfo = args[0] as NetCommon.DeckInfo;
            int currentWave = (int)args[1];

            if (null == this._DeckInfo || deckInfo.ID != this._DeckInfo.ID)
            {
                return;
            }

            _Group_WaveEffect.SetActive(true);
            // This banner shows only the wave number, with no total: waveCount 0 gives "WAVE 1".
            _Label_WaveEffect.text = string.Format("WAVE {0}", _RPGPlayer.BattleInfo.waveCount + 1);
        }
    }
}
