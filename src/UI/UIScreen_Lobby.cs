/*
 * Runs the lobby's main menu: it caches the child screens (battle deck, warehouse, treasure, shop,
 * quest), shows one at a time behind tab buttons, and keeps tab alarms, level locks and guide
 * markers in step with game events. On awake it leaves for the intro scene when the
 * GameApplication singleton is missing; otherwise it hides and caches the child screens, and on
 * show it opens the battle deck on tab 0. The warehouse, treasure, quest and shop handlers check
 * the summoner level against an unlock level read from the game-setting table before hiding all
 * children and showing their own screen. _Button_MainMenu is indexed by tab: 0 deck, 1 warehouse,
 * 2 treasure, 3 shop, 4 quest, 5 mail.
 */
using UnityEngine;
using ExcelData;
using UI;
using NetCommon;
using InGame;
using System.Collections.Generic;
using System;

namespace UI {
    public class UIScreen_Lobby : UIScreenBase {
        /// <summary>
        /// Set on awake before the singleton check, so it is assigned even when the lobby
        /// immediately leaves for the intro scene.
        /// </summary>
        public static UIScreen_Lobby instance;

        [SerializeField]
        private UIWidget_MoneyInfo _Widget_MoneyInfo;

        /// <summary>
        /// Not serialized: these are filled at runtime by FindChild in OnAwakeUI.
        /// </summary>
        [System.NonSerialized]
        public UIScreen_BattleDeck _BattleDeck;
        [System.NonSerialized]
        public UIScreen_Warehouse _Warehouse;
        [System.NonSerialized]
        public UIScreen_Treasure _Treasure;
        [System.NonSerialized]
        public UIScreen_Shop _Shop;
        [System.NonSerialized]
        public UIScreen_Quest _Quest;

        [SerializeField]
        private UIWidget_MainMenu_TabButton[] _Button_MainMenu;

        protected override void OnAwakeUI() {
            instance = this;

            // Without the GameApplication singleton the lobby hides itself and changes to the
            // Intro scene, returning before the child screens are looked up, so those fields stay
            // null.
            if( !Utility.Singleton<GameApplication>.IsExist() ) {
                Hide();
                GameApplication.ChangeScene( GameApplication.Scene.Intro );
                return;
            }

            // Every child screen starts hidden; OnShowUI then shows only the battle deck.
            HideChild<UIScreenBase>();
            
            _BattleDeck = FindChild<UIScreen_BattleDeck>();
            _Treasure = FindChild<UIScreen_Treasure>();
            _Shop = FindChild<UIScreen_Shop>();
            _Warehouse = FindChild<UIScreen_Warehouse>();
            _Quest = FindChild<UIScreen_Quest>();
        }

        protected override void OnShowUI() {
            _BattleDeck.Show();
            UpdateTab(0);
            // The book alarm is computed once at show time; later refreshes come from item and
            // tactic events.
            UpdateBookMenuAlarm();

            UIEventCallback.EventCall(UIEvent.LobbyScene_Loaded);
        }

        private void Update() {
            // ContentsController is advanced every frame from this Unity Update.
            ContentsController.Update();

            // Escape opens the exit popup with two callbacks: one quits the application, the other
            // turns on the cheat view.
            if ( Input.GetKeyDown( KeyCode.Escape ) == true ) {
                UIScreen_SystemPopup.PopupExitApplicaion(
                delegate () { GameApplication.Quit(); },
                delegate () { Utility.Singleton<GameApplication>.Instance.SetVisibleCheat( true ); });
            }
        }
        #region ButtonEvent
        public void OnButtonBattleDeck() {
            Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "TabButton BattleDeck", 0);
            HideChild<UIScreenBase>();
            if( null != _BattleDeck ) {
                _BattleDeck.Show();
            }
            UpdateTab(0);
            UIEventCallback.EventCall(UIEvent.DeckSelect, 0);
        }

        public void OnButtonWarehouse() {
            Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "TabButton Warehouse", 0);
            // The warehouse tab is gated first by tutorial visibility: while hidden, a tutorial
            // talk plays anchored at tab button 1 and the tab does not open.
            bool bVisible = Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_Warehouse);
            if ( bVisible == false ) {
                UITalkInfoList.TalkInfo dialog = Utility.Singleton< GameConstData >.Instance.UITalkInfoList.UI_Warehouse_Tutorial;
                PlayTalk( dialog, _Button_MainMenu[1].transform );
                return;
            }
            
            // The unlock level is parsed from the setting's string value with int.Parse. Example:
            // unlock 10 and current level 9 logs an error and returns; at level 10 the tab opens.
            // The treasure, quest and shop tabs use the same check without logging.
            int unlockLv = int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Warehouse ).Value );
            int curLv = DataManager.GetSummonerLv( NetDataContainer.UserInfo.Exp );
            if ( unlockLv > curLv ) {
                Debug.LogError( "소환술사 레벨 제한" );
                return;
            }

            // Each tab that opens past its level check turns the RPG view off before showing its
            // screen.
            Utility.Singleton<GameManagerInterface>.Instance.SetRPGVisible( false );

            HideChild<UIScreenBase>();

            if ( null != _Warehouse ) {
                _Warehouse.Show();
            }

            // Each tab that opens past its level check clears the static deck selection held by
            // UIPopupDialog_ItemInfo.
            UIPopupDialog_ItemInfo.SelectedDeckInfo = null;
            UpdateTab( 1 );
        }

        public void OnButtonTresure() {
            Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "TabButton Treasure", 0);
            int unlockLv = int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Treasure ).Value );
            int curLv = DataManager.GetSummonerLv( NetDataContainer.UserInfo.Exp );
            if ( unlockLv > curLv ) {
                return;
            }
            
            Utility.Singleton<GameManagerInterface>.Instance.SetRPGVisible( false );

            HideChild<UIScreenBase>();

            if ( null != _Treasure ) {
                _Treasure.Show();
            }

            UIPopupDialog_ItemInfo.SelectedDeckInfo = null;
            UpdateTab( 2 );

            // 보물상자 가이드
            if( _Button_MainMenu[2].IsGuideAlarm() ) {
                _Button_MainMenu[2].SetGuideAlarm( false );
                UIEventCallback.EventCall( UIEvent.Guide_StartGuide, 4001 );
            }
        }

        public void OnButtonQuest() {
            Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "TabButton Quest", 0);
            int unlockLv = int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Mission ).Value );
            int curLv = DataManager.GetSummonerLv( NetDataContainer.UserInfo.Exp );
            if ( unlockLv > curLv ) {
                return;
            }
            
            Utility.Singleton<GameManagerInterface>.Instance.SetRPGVisible( false );

            HideChild<UIScreenBase>();

            if ( null != _Quest ) {
                _Quest.Show();
            }

            UIPopupDialog_ItemInfo.SelectedDeckInfo = null;
            UpdateTab( 4 );

            // 퀘스트 가이드
            if( _Button_MainMenu[4].IsGuideAlarm() ) {
                _Button_MainMenu[4].SetGuideAlarm( false );
                UIEventCallback.EventCall( UIEvent.Guide_StartGuide, 4003 );
            }
        }

        public void OnButtonShop() {
            Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "TabButton Shop", 0);
            int unlockLv = int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Shop ).Value );
            int curLv = DataManager.GetSummonerLv( NetDataContainer.UserInfo.Exp );
            if ( unlockLv > curLv ) {
                return;
            }
            
            Utility.Singleton<GameManagerInterface>.Instance.SetRPGVisible( false );

            HideChild<UIScreenBase>();

            if ( null != _Shop ) {
                _Shop.Show();
            }
            // After showing, the shop screen's own OnButtonShop is called to set up its content.
            _Shop.OnButtonShop();
            UIPopupDialog_ItemInfo.SelectedDeckInfo = null;
            UpdateTab( 3 );
        }
        
        public void OnButtonMisc() {
            // The misc menu popup is opened with an empty init callback.
            UIScreen_Popup.Show<UIPopupDialog_MiscMenu>( "UIPopupDialog_MiscMenu", false, delegate ( UIPopupDialog_MiscMenu dlg ) {
            });
        }

        #endregion ButtonEvent

        /// <summary>
        /// Exactly one tab is highlighted, or none for an index outside the array; the lock levels
        /// are refreshed on every tab change.
        /// </summary>
        public void UpdateTab( int selected ) {
            for( int i = 0; i < _Button_MainMenu.Length; ++i ) {
                _Button_MainMenu[ i ].SetSelected( i == selected );
            }

            UpdateLimitState();
        }

        protected override void OnAddContentsUpdater() {
            // All handlers are keyed on this gameObject so one Remove call drops them together;
            // the three mail events share one handler.
            UIContentsUpdater.Add( Contents_Alarm.Event.Item_Changed, this.gameObject, OnEvent_Alarm_Item_Changed );
            UIContentsUpdater.Add( Contents_Alarm.Event.Money_Changed, this.gameObject, OnEvent_UpdateMoney );
            UIContentsUpdater.Add( Contents_Alarm.Event.Quest_Complete_Changed, this.gameObject, OnEvent_Quest_Complete_Changed );
            UIContentsUpdater.Add( Contents_Alarm.Event.Treasure_Free_Changed, this.gameObject, OnEvent_Treasure_Free_Changed );
            UIContentsUpdater.Add( Contents_Alarm.Event.Tactic_Level_Changed, this.gameObject, OnEvent_Tactic_Level_Changed );
            UIContentsUpdater.Add( Contents_Alarm.Event.Tactic_CanLvUpCompleteByTime, this.gameObject, OnEvent_Tactic_CanLvUpCompleteByTime );
            UIContentsUpdater.Add( Contents_Alarm.Event.Summoner_LevelUp, this.gameObject, OnEvent_Summoner_LevelUp );
            UIContentsUpdater.Add( Contents_Mail.Event.Mail_List, this.gameObject, OnEvent_Mail_List );
            UIContentsUpdater.Add( Contents_Mail.Event.Mail_Read, this.gameObject, OnEvent_Mail_List );
            UIContentsUpdater.Add( Contents_Mail.Event.Mail_AcceptGift, this.gameObject, OnEvent_Mail_List );
            UIContentsUpdater.Add( Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate );
            UIContentsUpdater.Add( Contents_Tutorial.Event.Event_UIVisible, gameObject, OnEvent_Tutorial_UIVisible );
            UIContentsUpdater.Add( Contents_Guide.Event.Guide_StartGuide, gameObject, OnEvent_Guide_StartGuide );
            UIContentsUpdater.Add( Contents_Quest.Event.Quest_Complete, gameObject, OnEvent_Quest_Complete );           
        }

        protected override void OnRemoveContentsUpdater() {
            UIContentsUpdater.Remove( this.gameObject );
        }

        private void OnEvent_Tutorial_UIVisible( params object[] args ) {
            // args[0] arrives boxed as int, so it is unboxed to int before the enum cast; only
            // Lobby_RightTop is handled and other elements are ignored.
            Tutorial_Function_UIVisible.UIElement type = (Tutorial_Function_UIVisible.UIElement)(int)args[ 0 ];
            bool bVisible = (bool)args[ 1 ];

            switch ( type ) {
            case Tutorial_Function_UIVisible.UIElement.Lobby_RightTop:
                _Widget_MoneyInfo.gameObject.SetActive( bVisible );
                _BattleDeck._Dlg_Summoner.gameObject.SetActive( bVisible );
                _BattleDeck.gameObject.SetActive( bVisible );
                break;
            }
        }

        private void OnEvent_Tutorial_ContentsUpdate( params object[] args ) {
            Contents_Tutorial.TutorialStep step = (Contents_Tutorial.TutorialStep)(int)args[ 0 ];
            int nCounter = (int)args[ 1 ];
        }
        #region Event
        public void OnEvent_UpdateMoney( params object[] args ) {
            // Null args skip the update; the treasure alarm is re-evaluated on money changes as
            // well as on free-treasure changes.
            if ( null == args ) return;

            _Widget_MoneyInfo.UpdateChangesEffect();

            _Button_MainMenu[2].SetAlarm(TreasureAlarmDictionary.Can());
        }

        public void OnEvent_Quest_Complete_Changed( params object[] args ) {
            _Button_MainMenu[ 4 ].SetAlarm( QuestConditionDictionary.CanComplete() );
        }

        public void OnEvent_Treasure_Free_Changed( params object[] args ) {
            _Button_MainMenu[ 2 ].SetAlarm( TreasureAlarmDictionary.Can() );
        }

        public void OnEvent_Tactic_Level_Changed( params object[] args ) {
            UpdateBookMenuAlarm();
        }

        public void OnEvent_Tactic_CanLvUpCompleteByTime( params object[] args ) {
            UpdateBookMenuAlarm();
        }

        public void OnEvent_Summoner_LevelUp( params object[] args ) {
            // The unlock effect runs before the limit refresh so a tab that just unlocked plays
            // its effect.
            UpdateUnlockEffect();
            UpdateLimitState();
        }

        public void OnEvent_Mail_List( params object[] args ) {
            UpdateMailAlarm();            
        }

        public void OnEvent_Guide_StartGuide( params object[] args ) {
            ExcelData.Data_QuestGuide curGuide = (Data_QuestGuide)args[ 0 ];
            // Guide IDs 4001, 4002 and 4003 mark tabs 2, 3 and 4; other IDs are ignored. Markers
            // 4001 and 4003 are cleared when their tab opens, 4002 only when quest 4002 completes.
            if( curGuide.Id == 4001 ) {
                _Button_MainMenu[2].SetGuideAlarm( true );
            } else if( curGuide.Id == 4002 ) {
                _Button_MainMenu[3].SetGuideAlarm( true );
            } else if( curGuide.Id == 4003 ) {
                _Button_MainMenu[4].SetGuideAlarm( true );
            }
        }

        public void OnEvent_Quest_Complete( params object[] args ) {
            int ID = (int)args[ 0 ];
            // The completed quest's table row is looked up by ID; only quest 4002 clears the shop
            // tab's guide marker.
            Data_QuestBase data = DataManager.GetQuest<Data_QuestBase>( ID );
            if( data.Id == 4002 ) {
                _Button_MainMenu[3].SetGuideAlarm( false );
            }
        }
        #endregion Event

        private void UpdateUnlockEffect() {
            int curLv = DataManager.GetSummonerLv( NetDataContainer.UserInfo.Exp );
            // Uses equality, so the effect plays only when the current level equals the unlock
            // level exactly. Example: with unlock 5, it plays when level 5 is reached, but not at
            // 6.
            if( curLv == int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Warehouse ).Value ) ) {
                _Button_MainMenu[ 1 ].PlayEffect( Utility.Singleton<GameConstData>.Instance.UIEffectList.mainMenuUnlock );
            }
            if( curLv == int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Treasure ).Value ) ) {
                _Button_MainMenu[ 2 ].PlayEffect( Utility.Singleton<GameConstData>.Instance.UIEffectList.mainMenuUnlock );
            }
            if( curLv == int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Shop ).Value ) ) {
                _Button_MainMenu[ 3 ].PlayEffect( Utility.Singleton<GameConstData>.Instance.UIEffectList.mainMenuUnlock );
            }
            if( curLv == int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Mission ).Value ) ) {
                _Button_MainMenu[ 4 ].PlayEffect( Utility.Singleton<GameConstData>.Instance.UIEffectList.mainMenuUnlock );
            }
        }

        private void UpdateLimitState() {
            // Tabs 1 to 4 each receive their unlock level from the game-setting table; tabs 0 and
            // 5 get none.
            _Button_MainMenu[ 1 ].SetLimitLv( int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Warehouse ).Value ) );
            _Button_MainMenu[ 2 ].SetLimitLv( int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Treasure ).Value ) );
            _Button_MainMenu[ 3 ].SetLimitLv( int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Shop ).Value ) );
            _Button_MainMenu[ 4 ].SetLimitLv( int.Parse( DataManager.Data_Config_GameSetting.Find( GameSetting.Unlock_Mission ).Value ) );
        }

        #region Alarm
        public void OnEvent_Alarm_Item_Changed( params object[] args ) {
            UpdateBookMenuAlarm();
        }

        private void UpdateBookMenuAlarm() {
            // 도감
            bool bHaveUpgrade = HeroAlarmDictionary.HaveUpgrade();
            // Tab 1's alarm is on when heroes have an upgrade; the tactic check runs only when
            // heroes have none, so the result is hero or tactic.
            _Button_MainMenu[ 1 ].SetAlarm( bHaveUpgrade );
            if ( bHaveUpgrade ) {
                return;
            }

            bHaveUpgrade = TacticAlarmDictionary.HaveUpgrade();
            _Button_MainMenu[ 1 ].SetAlarm( bHaveUpgrade );
            if ( bHaveUpgrade ) {
                return;
            }
        }

        private void UpdateMailAlarm() {
            bool bHaveMail = false;
            // The mail alarm is on only when the cached mail list packet exists and holds at least
            // one mail; with no packet it stays off.
            S2C_Mail_List dataMailList = NetDataContainer.GetData<S2C_Mail_List>( PacketType.Mail_List );
            if ( dataMailList != null ) {
                bHaveMail = dataMailList.InfoList.Count > 0;
            }
            _Button_MainMenu[ 5 ].SetAlarm( bHaveMail );
        }
        #endregion Alarm
    }
}
