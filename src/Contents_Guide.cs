/// <summary>
/// Guide quests walk the player through features; the list is recomputed on lobby load, quest
/// completion and summoner level-up.
/// </summary>
public class Contents_Guide : AContentsController
{
    /// <summary>
    /// 가이드 퀘스트
    /// </summary>
    public enum Event
    {
        /// <summary>
        /// 가이드 시작 이벤트
        /// </summary>
        Guide_StartGuide,

        /// <summary>
        /// 가이드 UI 조작 이벤트
        /// </summary>
        Guide_UIEvent
    }

    /// <summary>
    /// 가이드 UI 조작 이벤트
    /// </summary>
    public enum GuideUIEvent
    {
        /// <summary>
        /// 전술서 이벤트 : 추가 전술서 보기
        /// </summary>
        UIEvent_4001_OnButton_OpenAdvancedMenu,
        /// <summary>
        /// 전술서 이벤트 : 적용하기 버튼
        /// </summary>
        UIEvent_4001_OnButton_UseAdvanced,
        /// <summary>
        /// 전술서 이벤트 : 확인 버튼
        /// </summary>
        UIEvent_4001_OnButton_Ok,

        /// <summary>
        /// 상점 이벤트 : 골드 아이템 터치
        /// </summary>
        UIEvent_4002_OnButton_ItemSelect,
        /// <summary>
        /// 상점 이벤트 : 구매 확인 버튼
        /// </summary>
        UIEvent_4002_OnButton_BuyOk,


        /// <summary>
        /// 입찰 이벤트 : 수집에 표시된 탭 터치
        /// </summary>
        UIEvent_4003_OnButton_CollectTab,
        /// <summary>
        /// 입찰 이벤트 : 입찰 완료하기 버튼
        /// </summary>
        UIEvent_4003_OnButton_Complete,
        /// <summary>
        /// 입찰 이벤트 : 보상받기 팝업 확인 버튼
        /// </summary>
        UIEvent_4003_OnButton_RewardOk,
        

        /// <summary>
        /// 채굴 이벤트 : 채굴 버튼을 터치시
        /// </summary>
        UIEvent_4005_OnButton_SelectMining,
        /// <summary>
        /// 채굴 이벤트 : 천상의문 시작하기
        /// </summary>
        UIEvent_4005_OnButton_StartGame,


        /// <summary>
        /// 화신 이벤트 : 해금 무료 선택
        /// </summary>
        UIEvent_4006_OnButton_UnlockFree,


        /// <summary>
        /// 수확 이벤트 : 수확 버튼 터치
        /// </summary>
        UIEvent_4008_OnButton_SelectFarming,
        /// <summary>
        ///  수확 이벤트 : 6시간 선택
        /// </summary>
        UIEvent_4008_OnButton_SelectDuration,
        

        /// <summary>
        /// 환생 이벤트 : 환생 수행
        /// </summary>
        UIEvent_4010_OnButton_Reincarnation,


        /// <summary>
        /// 룬 이벤트 : 룬 장착 버튼 터치
        /// </summary>
        UIEvent_4012_OnButton_OpenRuneSwitch,
        /// <summary>
        /// 룬 이벤트 : 룬 장착
        /// </summary>
        UIEvent_4012_OnButton_SwitchRune,
        BattleDeck_From_Adventure,
        UIEvent_4000_BuyTreasure_Normal_Advanced,
    }

    /// <summary>
    /// 리플렉션을 위한 생성자
    /// </summary>
    public Contents_Guide() { }

    /// <summary>
    /// 재정의된 로직 초기화
    /// </summary>
    protected override void OnInitialize()
    {
        // LobbyScene_Loaded is registered so guides are re-evaluated each time the lobby is shown.
        UI.UIEventCallback.Add(UI.UIEvent.Guide_StartGuide, this.OnUIEvent);
        UI.UIEventCallback.Add(UI.UIEvent.LobbyScene_Loaded, this.OnUIEvent);
    }
        
    /// <summary>
    /// 재정의된 네트워크 이벤트 핸들러
    /// </summary>
    /// <param name="packet">패킷</param>
    protected override void OnNetworkEvent(NetCommon.PacketBase packet)
    {
        NetCommon.HTTP_S2C_PacketBase TempPacket = packet as NetCommon.HTTP_S2C_PacketBase;
        if (NetCommon.ErrorCode.Success != TempPacket.ErrorCodeEnum)
        {
            return;
        }

        // Completing any quest can open the next guide or finish the current one, so the whole
        // list is recalculated.
        if (packet.packetType == NetCommon.PacketType.Quest_Complete)
        {
            NetCommon.S2C_Quest_Complete result = packet as NetCommon.S2C_Quest_Complete;
            if (NetCommon.ErrorCode.Success == result.ErrorCodeEnum)
            {
                this.RecalculateGuideList();
            }
        }
    }

    /// <summary>
    /// 재정의된 스케줄 이벤트 핸들러
    /// </summary>
    /// <param name="packet">스케줄 정보</param>
    protected override void OnScheduleEvent(ScheduleInfo packet)
    {

    }

    /// <summary>
    /// 재정의된 게임 이벤트 핸들러
    /// </summary>
    /// <param name="eventType">이벤트 유형</param>
    /// <param name="rpg">발신자</param>
    /// <param name="arg1">이벤트 파라미터</param>
    /// <param name="arg2">이벤트 파라미터</param>
    protected override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, System.Object arg1, System.Object arg2)
    {

    }

    /// <summary>
    /// 재정의된 UI 이벤트 핸들러
    /// </summary>
    /// <param name="uiEvent">이벤트 유형</param>
    /// <param name="args">이벤트 파라미터</param>
    protected override void OnUIEvent(System.Enum uiEvent, params System.Object[] args)
    {
        if (uiEvent.Equals(UI.UIEvent.LobbyScene_Loaded))
        {
            this.RecalculateGuideList();
        }
        else if (uiEvent.Equals(UI.UIEvent.Guide_StartGuide))
        {
            // args[0] must be a boxed int guide id.
            int guideID = (int)args[0];
            UI.UIScreen_Popup.Show<UI.UIPopupDialog_Guide>("UIPopupDialog_Guide", false, delegate (UI.UIPopupDialog_Guide dlg)
            {
                dlg.Init(guideID);
            });
        }
    }

    public void OnSummonerLvChanged()
    {
        this.RecalculateGuideList();
    }

    /// <summary>
    /// Loops over every guide entry, so several guides can fire in one pass, and each one still
    /// running triggers a send or a UI event every time this runs.
    /// </summary>
    public void RecalculateGuideList()
    {
        // Level comes from total Exp through the level table, not from a stored level field.
        int summonlerLv = ExcelData.DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);

        System.Collections.IDictionaryEnumerator Enum =  ExcelData.DataManager.Data_QuestGuide.GetEnumerator();
        while(Enum.MoveNext())
        {
            ExcelData.Data_QuestGuide Data = Enum.Value as ExcelData.Data_QuestGuide;

            // Skips finished guides and guides the server has not started; only running ones move
            // on.
            if(NetCommon.NetDataContainer.UserInfo.Quest_List.IsComplete(Data.Id))
            {
                continue;
            }

            NetCommon.QuestInfo Info = NetCommon.NetDataContainer.UserInfo.Quest_List.FindRunningInfo(Data.Id);
            if(null == Info)
            {
                continue;
            }

            // Guides above the player's summoner level wait until OnSummonerLvChanged runs this
            // again.
            if (summonlerLv < Data.LimitSummonerLv)
            {
                continue;
            }

            // 해당 가이드를 완료하기 위해 클리어해야 할 퀘스트 처리
            // 이미 고블린 원정대 퀘스트까지 한 유저의 경우
            // 전술 퀘스트가 가이드 퀘스트로 대체되었어도 고블린 원정대 퀘스트에서
            // 전술 점수를 조금 얻어야 정상적인 흐름을 따라갈 수 있다.
            // 숨겨진 퀘스트 처리 로직
            CompleteOtherQuest(Data);

            // A finished guide is completed on the server instead of being shown again; the
            // IsComplete check is repeated because CompleteOtherQuest has only sent requests and
            // changed no local state.
            if (true == CompleteThisQuest(Data))
            {
                if (false == NetCommon.NetDataContainer.UserInfo.Quest_List.IsComplete(Data.Id))
                {
                    Send_QuestComplete(Data.Id);
                }
            }
            else
            {
                // Listeners get the Data_QuestGuide row and are expected to raise Guide_StartGuide
                // with its id.
                UI.UIContentsUpdater.EventCall(Event.Guide_StartGuide, Data);
            }
        }
    }

    /// <summary>
    /// <para>현재 가이드 퀘스트에 대해서 수행 Action</para>
    /// </summary>
    /// <param name="data">현재 가이드</param>
    /// <returns> </returns>
    private bool CompleteThisQuest(ExcelData.Data_QuestGuide data)
    {
        // 가이드 퀘스트 4006 체크
        if(data.Id == 4006)
        {
            // Guide 4006 counts as done once there is more than one deck; with 0 or 1 decks it is
            // shown again.
            if(NetCommon.NetDataContainer.Deck_InfoList.DeckInfoList.Count <= 1)
            {
                // 유저 데이터에 덱이 아직 1개 뿐인 경우 (가이드 퀘스트 4006을 수행하지 않음)
                return false;
            }

            return true;
        }

        // Every guide other than 4006 returns false here, so it is always shown and never
        // auto-completed.
        return false;
    }

    /// <summary>
    /// <para>가이드 해당 퀘스트 체크</para>
    /// </summary>
    /// <param name="data">해당 가이드</param>
    private void CompleteOtherQuest(ExcelData.Data_QuestGuide data)
    {
        // A null or empty list means no prerequisite quests.
        if (System.String.IsNullOrEmpty(data.CompleteQuestIdList))
        {
            return;
        }

        // Expects a comma-separated list of ids such as "1001,1002"; spaces are fine, but an empty
        // item from a trailing comma makes int.Parse throw.
        string[] result = data.CompleteQuestIdList.Split(',');
        for (int j = 0; j < result.Length; ++j)
        {
            int otherQuestId = int.Parse(result[j]);
            // Each missing prerequisite is sent as its own request; their responses in turn
            // recalculate the guide list.
            if (false == NetCommon.NetDataContainer.UserInfo.Quest_List.IsComplete(otherQuestId))
            {
                this.Send_QuestComplete(otherQuestId);
            }
        }
    }

    public void Send_QuestComplete(int id)
    {
        // Stores the Exp before the request so the BattleDeck module can compare it with the new
        // value after the response.
        Contents_BattleDeck.SummonerExpBefore = NetCommon.NetDataContainer.UserInfo.Exp;

        NetCommon.C2S_Quest_Complete TempPacket = new NetCommon.C2S_Quest_Complete();
        TempPacket.Id = id;

        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(TempPacket);
    }
}
