/*
 * Shows the outcome of a treasure gamble over the treasure screen and runs its staged reveal. The
 * parent screen calls Init and then one of SetSecondTry, SetSucces1, SetSucces2 or SetFail2. Each
 * records the treasure ID, picks the normal or advanced branch from the treasure setting table and
 * sets the parent character's animation; all but SetSecondTry also start DelayedPlay. DelayedPlay
 * waits, plays a sound and a clip on this dialog's Animator and fills the item slots, then waits
 * again and reveals the result group with the effect group. The buttons route back to the parent
 * screen or raise UI events.
 */
using System.Collections;
using System.Collections.Generic;
using ExcelData;
using InGame;
using NetCommon;
using UnityEngine;
using Utility;

namespace UI
{
    /// <summary>
    /// Loaded as a Resources prefab from this path, so the serialized groups, delays, clips and
    /// slot widgets below must be wired on that prefab.
    /// </summary>
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_Treasure/UIDialog_Treasure_Result")]
    public class UIDialog_Treasure_Result : UIDialogBase
    {
        [SerializeField]
        private Animator _Animator;
        [SerializeField]
        private GameObject _Group_DoubleChance;
        [SerializeField]
        private GameObject _Group_SingleChance;
        [SerializeField]
        private GameObject _Group_Effect;
        [SerializeField]
        private GameObject _Group_Success1;
        [SerializeField]
        private GameObject _Group_Success2;
        [SerializeField]
        private GameObject _Group_Fail2;
        /// <summary>
        /// DelayedPlay reads each delay array at indices 0 and 1: seconds before the sound, clip
        /// and slots, then seconds before the result and effect groups appear. An array shorter
        /// than two throws when the coroutine reaches the missing index.
        /// </summary>
        [SerializeField]
        private float[]   _Delay_Normal_Action1;
        [SerializeField]
        private float[]   _Delay_Normal_Action2;
        [SerializeField]
        private float[]   _Delay_Advanced_Action1;
        [SerializeField]
        private float[]   _Delay_Advanced_Action2;
        [SerializeField]
        private float[]   _Delay_Fail2;
        /// <summary>
        /// Only the clip names are used, passed to _Animator.Play, so each clip must match a state
        /// name in this dialog's Animator controller.
        /// </summary>
        [SerializeField]
        public AnimationClip _UI_Normal_Action1;
        [SerializeField]
        public AnimationClip _UI_Normal_Action2;
        [SerializeField]
        public AnimationClip _UI_Normal_Fail2;
        [SerializeField]
        public AnimationClip _UI_Advanced_Action1;
        [SerializeField]
        public AnimationClip _UI_Advanced_Action2;
        [SerializeField]
        public AnimationClip _UI_Advanced_Fail2;
        
        
        
        /// <summary>
        /// Set by Init and read by every Set method and by OnButton_OK, so Init has to run before
        /// any of them.
        /// </summary>
        private 			UIScreen_Treasure 			_ParentDlg;
        /// <summary>
        /// Slot i shows reward item i; slots with no matching item are hidden.
        /// </summary>
        [SerializeField]
        private UIWidget_Slot_Item[] _Widget_ItemSlot;
        
        /// <summary>
        /// Treasure ID of the last shown result, which OnButton_OK uses to pick the tier dialog to
        /// return to. It stays 0 until a Set method runs.
        /// </summary>
        private int _CurrentTreasureID = 0;
        /// <summary>
        /// Each DelayedPlay start increments this. A coroutine that finds a newer serial after a
        /// wait stops, so only the latest reveal changes the UI.
        /// </summary>
        private int _PlaySerial = 0;
        NetCommon.S2C_Treasure_FirstGamble _S2C_Treasure_FirstGamble; 
        NetCommon.S2C_Treasure_SecondGamble _S2C_Treasure_SecondGamble;
        
        public void Init(UIScreen_Treasure parentDlg)
        {
            _ParentDlg = parentDlg;
        }

        private void DisableChildAll()
        {
            _Group_DoubleChance.SetActive( false );
            _Group_SingleChance.SetActive( false );
            _Group_Effect.SetActive( false );
            _Group_Success1.SetActive( false );
            _Group_Success2.SetActive( false );
            _Group_Fail2.SetActive( false );
        }

        /// <summary>
        /// Restores the state where the first gamble has won and a double chance is still pending.
        /// It reads the pending bonus items from the cached user info rather than from a response.
        /// No coroutine runs, so the groups and slots appear at once and the character goes to the
        /// tier's Idle2 clip.
        /// </summary>
        public void SetSecondTry()
        {
            _Group_Success1.SetActive( true );
            _Group_Success2.SetActive( false );
            _Group_Fail2.SetActive( false );
            _Group_Effect.SetActive( false );
            _Group_DoubleChance.gameObject.SetActive( true );
            _Group_SingleChance.gameObject.SetActive(false);
            
            _CurrentTreasureID = NetDataContainer.UserInfo.Treasure_Info.TreasureId;

            if( NetCommon.DataDefine.TreasureType.Normal == DataManager.Data_TreasureSetting.Find(_CurrentTreasureID).TreasureType)
            {
                _ParentDlg.SetAnimation(_ParentDlg._Normal.Idle2);   
            }else
            {
                _ParentDlg.SetAnimation( _ParentDlg._Advanced.Idle2 );
            }
            
            List<ItemInfo> optionRewardInfo = NetDataContainer.UserInfo.Treasure_Info.TreasureBonusList_Item;
            for( int i = 0; i < _Widget_ItemSlot.Length; ++i )
            {
                // Slots past the end of the list are hidden. With 4 slots and 2 items, slots 0 and
                // 1 show items and slots 2 and 3 hide. An empty list hides every slot, since Count
                // - 1 is -1.
                if( optionRewardInfo.Count - 1 < i )
                {
                    _Widget_ItemSlot[ i ].gameObject.SetActive( false );
                }
                else
                {
                    _Widget_ItemSlot[ i ].gameObject.SetActive( true );
                    _Widget_ItemSlot[i].InitItemInfo(optionRewardInfo[i].ID, optionRewardInfo[i].Grade,
                        optionRewardInfo[i].Count);
                }
            }
        }

        /// <summary>
        /// Shows a first gamble win. The double and single chance branches differ only in the
        /// character clip, Action2 or Action1; both reveal the response's rewards through
        /// DelayedPlay.
        /// </summary>
        public void SetSucces1( NetCommon.S2C_Treasure_FirstGamble res )
        {
            _CurrentTreasureID = res.TreasureID;
            
            _S2C_Treasure_FirstGamble = res;
            
            _Group_Success1.SetActive( true );
            _Group_Success2.SetActive( false );
            _Group_Effect.SetActive( false );
            _Group_Fail2.SetActive( false );
            
            // Hidden so that earlier rewards are not visible during the first delay; DelayedPlay
            // fills the slots afterwards.
            for( int i = 0; i < _Widget_ItemSlot.Length; ++i )
            {
                _Widget_ItemSlot[ i ].gameObject.SetActive( false );
            }
            
            if( NetCommon.DataDefine.TreasureType.Normal == DataManager.Data_TreasureSetting.Find(res.TreasureID).TreasureType)
            {
                BattleUtil.PlaySound( GameConstData.Instance.InGameEffectList.Sound_Gasha_NStart );
                if( res.IsDoubleChance )
                {
                    StartCoroutine( DelayedPlay( _Group_Success1, _Delay_Normal_Action1, _UI_Normal_Action1.name, _S2C_Treasure_FirstGamble.RewardItemList, false,false, true, GameConstData.Instance.InGameEffectList.Sound_Gasha_NOpen ));
                    _ParentDlg.SetAnimation( _ParentDlg._Normal.Action2 );   
                }else
                {
                    StartCoroutine( DelayedPlay( _Group_Success1, _Delay_Normal_Action1, _UI_Normal_Action1.name, _S2C_Treasure_FirstGamble.RewardItemList, false,false,true,GameConstData.Instance.InGameEffectList.Sound_Gasha_NOpen ));
                    _ParentDlg.SetAnimation( _ParentDlg._Normal.Action1 );   
                }
            }
            else
            {
                BattleUtil.PlaySound( GameConstData.Instance.InGameEffectList.Sound_Gasha_AStart );
                if( res.IsDoubleChance )
                {
                    StartCoroutine( DelayedPlay( _Group_Success1, _Delay_Advanced_Action1, _UI_Advanced_Action1.name, _S2C_Treasure_FirstGamble.RewardItemList , false,true ,true ,GameConstData.Instance.InGameEffectList.Sound_Gasha_AOpen));
                    _ParentDlg.SetAnimation( _ParentDlg._Advanced.Action2 );    
                }else
                {
                    StartCoroutine( DelayedPlay( _Group_Success1, _Delay_Advanced_Action1, _UI_Advanced_Action1.name, _S2C_Treasure_FirstGamble.RewardItemList, false,true,true,GameConstData.Instance.InGameEffectList.Sound_Gasha_AOpen ));
                    _ParentDlg.SetAnimation( _ParentDlg._Advanced.Action1 );        
                }
            }
            
            // StartCoroutine runs DelayedPlay up to its first wait before returning, so its
            // DisableChildAll has already run. Setting the chance groups here keeps exactly one of
            // them visible during the reveal, while the other groups stay off until the second
            // delay.
            _Group_DoubleChance.gameObject.SetActive( res.IsDoubleChance );
            _Group_SingleChance.gameObject.SetActive( !res.IsDoubleChance );
        }
        
        /// <summary>
        /// Shows a second gamble win using the 2X sounds and the tier's Action2 delays and clip.
        /// The screen calls it only when the response holds at least one reward item.
        /// </summary>
        public void SetSucces2( NetCommon.S2C_Treasure_SecondGamble res )
        {
            _Group_Success1.SetActive( false );
            _Group_Success2.SetActive( true );
            _Group_Fail2.SetActive( false );
            _Group_Effect.SetActive( false );

            _S2C_Treasure_SecondGamble = res;

            _CurrentTreasureID = res.TreasureID;
            
            for (int i = 0; i < _Widget_ItemSlot.Length; ++i)
            {
                _Widget_ItemSlot[i].gameObject.SetActive(false);
            }
            
            if( NetCommon.DataDefine.TreasureType.Normal == DataManager.Data_TreasureSetting.Find(res.TreasureID).TreasureType )
            {
                BattleUtil.PlaySound( GameConstData.Instance.InGameEffectList.Sound_Gasha2X_NStart );
                StartCoroutine( DelayedPlay(_Group_Success2, _Delay_Normal_Action2, _UI_Normal_Action2.name,res.RewardItemList , true ,false,true,GameConstData.Instance.InGameEffectList.Sound_Gasha2X_NOpen ));
                _ParentDlg.SetAnimation( _ParentDlg._Normal.Succuess2 ); 
            }else
            {
                BattleUtil.PlaySound( GameConstData.Instance.InGameEffectList.Sound_Gasha2X_AStart );
                StartCoroutine( DelayedPlay(_Group_Success2, _Delay_Advanced_Action2, _UI_Advanced_Action2.name,res.RewardItemList ,true , true,true,GameConstData.Instance.InGameEffectList.Sound_Gasha2X_AOpen ));
                _ParentDlg.SetAnimation( _ParentDlg._Advanced.Succuess2 ); 
            }
        }
        
        /// <summary>
        /// Shows a second gamble loss. DelayedPlay gets slotEnable false, so the reward list, which
        /// the screen sends here when it is null or empty, is never indexed and the slots are left
        /// untouched.
        /// </summary>
        public void SetFail2( NetCommon.S2C_Treasure_SecondGamble res )
        {
            _CurrentTreasureID = res.TreasureID;
            
            _Group_Success1.SetActive( false );
            _Group_Success2.SetActive( false );
            _Group_Fail2.SetActive( true );
            _Group_Effect.SetActive( false );
            _S2C_Treasure_SecondGamble = res;
            
            if( NetCommon.DataDefine.TreasureType.Normal == DataManager.Data_TreasureSetting.Find(res.TreasureID).TreasureType)
            {
                StartCoroutine( DelayedPlay( _Group_Fail2, _Delay_Fail2, _UI_Normal_Fail2.name, res.RewardItemList, false,false,false ,GameConstData.Instance.InGameEffectList.Sound_Gasha2X_NFail));
                _ParentDlg.SetAnimation( _ParentDlg._Normal.Fail2 );    
            }else
            {
                StartCoroutine( DelayedPlay( _Group_Fail2, _Delay_Fail2, _UI_Advanced_Fail2.name, res.RewardItemList, false,false ,false ,GameConstData.Instance.InGameEffectList.Sound_Gasha2X_AFail));
                _ParentDlg.SetAnimation( _ParentDlg._Advanced.Fail2 );
            }
        }

        /// <summary>
        /// Bumps the serial and clears all groups at once. After delay[0] it plays soundID and the
        /// clip called name, and fills the slots from result when slotEnable is true. After
        /// delay[1] it shows activeGroup and the effect group. With delay {0.5, 1.2}, the sound
        /// starts 0.5 s after the call and the groups appear at 1.7 s.
        /// </summary>
        private IEnumerator DelayedPlay( GameObject activeGroup, float[] delay, string name, List<ItemInfo> result,  bool isDouble, bool isAdvanced  ,bool slotEnable , int soundID)
        {
            int serial = ++_PlaySerial;
            DisableChildAll();
            
            yield return new WaitForSeconds( delay[ 0 ] );
            // A newer reveal started during the wait has taken over. Stopping here keeps this
            // stale run from overwriting that reveal's sound, clip or slots.
            if( serial != _PlaySerial ) yield break;
            BattleUtil.PlaySound( soundID );
            _Animator.Play( name );
            int count = _Widget_ItemSlot.Length;
            
            if( true == slotEnable)
            {
                for( int i = 0; i < count; ++i )
                {
                    // Uses the same slot rule as SetSecondTry: any slot index past the last result
                    // item is hidden.
                    if( result.Count-1 < i )
                    {
                        _Widget_ItemSlot[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        _Widget_ItemSlot[i].gameObject.SetActive(true);
                        _Widget_ItemSlot[i].InitItemInfo(result[i].ID, result[i].Grade, result[i].Count);
                    }
                }    
            }

            yield return new WaitForSeconds( delay[ 1 ] );
            // Checked again because another reveal may have started during the second wait.
            if( serial != _PlaySerial ) yield break;
            
            activeGroup.SetActive( true );
            _Group_Effect.SetActive( true );
        }
        
        
        /// <summary>
        /// Returns to the tier dialog of the last shown result; the parent's Show methods hide this
        /// dialog first.
        /// </summary>
        public void OnButton_OK()
        {
            if( NetCommon.DataDefine.TreasureType.Normal == DataManager.Data_TreasureSetting.Find(_CurrentTreasureID).TreasureType)
            {
                _ParentDlg.ShowNormal();
            }else
            {
                _ParentDlg.ShowAdvanced();   
            }
        }

        /// <summary>
        /// Both buttons send the treasure ID from the cached user info, not _CurrentTreasureID, and
        /// leave all handling to listeners of the UI event.
        /// </summary>
        public void OnButton_FirstItemGet()
        {
            UIEventCallback.EventCall( UIEvent.TreasureFirstItemGet , NetDataContainer.UserInfo.Treasure_Info.TreasureId );
        }

        public void OnButton_DoubleChance()
        {
            UIEventCallback.EventCall( UIEvent.TreasureSecondTry , NetDataContainer.UserInfo.Treasure_Info.TreasureId );
        }
        
        #region contents updater interface
	    /// <summary>
	    /// The guide handler is registered under this gameObject, and OnRemoveContentsUpdater drops
	    /// every subscription keyed by it.
	    /// </summary>
	    protected override void OnAddContentsUpdater()
	    {
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
	    }
        
	    protected override void OnRemoveContentsUpdater()
	    {
            UIContentsUpdater.Remove(gameObject);
	    }

        /// <summary>
        /// args[0] must be a GuideUIEvent. Only the 4001 OK step acts, pressing the first item get
        /// button for the player; other steps are ignored.
        /// </summary>
        void OnEvent_Guide_UIEvent(params object[] args)
        {
            Contents_Guide.GuideUIEvent eventType = (Contents_Guide.GuideUIEvent)args[0];
            switch (eventType)
            {
                case Contents_Guide.GuideUIEvent.UIEvent_4001_OnButton_Ok:
                    {
                        OnButton_FirstItemGet();
                    }
                    break;
            }
        }
        #endregion
    }
}
