using NetCommon;
/// <summary>
/// <para>이벤트 전문 컨텐츠 컨트롤러 클래스이다.</para>
/// <para>AContentsController를 이용해 다양한 기능 이-이-벤-트-를 수행한다.</para>
/// </summary>
public class Contents_Event : AContentsController
{
    /// <summary>
    /// Values passed to UIContentsUpdater so open screens can refresh after a login or review
    /// response.
    /// </summary>
    public enum Event
    {
        /// <summary>
        /// <para>로그인 이벤트</para>
        /// </summary>
        Login,

        /// <summary>
        /// <para>리뷰 이벤트</para>
        /// </summary>
        Review
    }

    /// <summary>
    /// <para>리플렉션을 위한 생성자</para>
    /// </summary>
    public Contents_Event() { }

    /// <summary>
    /// <para>재정의하여 로직을 초기화한다.</para>
    /// </summary>
    protected override void OnInitialize()
    {
        // UI.UIEvent의 Event_Review 이벤트를 받았을 때 동작할 OnUIEvent를 등록한다. 
        UI.UIEventCallback.Add(UI.UIEvent.Event_Review, this.OnUIEvent);
        // Both UI events go to the same OnUIEvent, which tells them apart by enum value.
        UI.UIEventCallback.Add(UI.UIEvent.Event_Login, this.OnUIEvent);
    }

    /// <summary>
    /// <para>패킷을 수신하였을때 동작하는 로직</para>
    /// </summary>
    /// <param name="packet"> 수신한 패킷을 인자로 받는다.</param>
    protected override void OnNetworkEvent(NetCommon.PacketBase packet)
    {
        // Failed responses are dropped here; the global receive hook has already shown any error
        // popup.
        NetCommon.HTTP_S2C_PacketBase TempPacket = packet as NetCommon.HTTP_S2C_PacketBase;
        if (NetCommon.ErrorCode.Success != TempPacket.ErrorCodeEnum)
        {
            return;
        }

        // 로그인 이벤트 정보를 얻어온다.
        if (packet.packetType == NetCommon.PacketType.Event_Login)
        {
            // This second error check cannot fail after the guard above; it is kept per branch in
            // the same style as the other modules.
            NetCommon.S2C_Event_Login TempResult = packet as NetCommon.S2C_Event_Login;
            if (NetCommon.ErrorCode.Success == TempResult.ErrorCodeEnum)
            {
                UI.UIContentsUpdater.EventCall(Event.Login);
            }
        }
        // 리뷰 이벤트 정보를 얻어온다.
        else if (packet.packetType == NetCommon.PacketType.Event_Review)
        {
            NetCommon.S2C_Event_Review TempResult = packet as NetCommon.S2C_Event_Review;
            if (NetCommon.ErrorCode.Success == TempResult.ErrorCodeEnum)
            {
                // The reward popup is opened before the update event, so listeners see it already
                // shown.
                UI.UIScreen_Popup.Show<UI.UIPopupDialog_Event_ReviewReward>("UIPopupDialog_Event_ReviewReward", false, delegate (UI.UIPopupDialog_Event_ReviewReward dlg)
                {
                    // 함수 정의로 초기화한다.
                    dlg.InitInfo();
                });

                // Event.Review 호출
                UI.UIContentsUpdater.EventCall(Event.Review);
            }
        }
        // 일일재접시
        else if(packet.packetType == NetCommon.PacketType.DailyReloading)
        {
            // Login 이벤트를 체크한다.
            AddEventLoginEvent();
        }
        // 첫 로그인
        else if (packet.packetType == NetCommon.PacketType.InitializeLoading)
        {
            // Login 이벤트를 체크한다.
            AddEventLoginEvent();
        }
    }

    /// <summary>
    /// <para>일이 발생하였을때 동작하는 함수</para>
    /// </summary>
    /// <param name="packet"> </param>
    protected override void OnScheduleEvent(ScheduleInfo packet)
    {
        // userData carries the Data_EventLogin Id from AddEventLoginEvent, but the cast value is
        // never used and the popup opens the same way for every entry.
        if (packet.eventType == ScheduleEvent.Event_Login)
        {
            // A direct unbox: userData must hold a boxed int, or this throws.
            int Time = (int)packet.userData;

            UI.UIScreen_Popup.Show<UI.UIPopupDialog_Event_LoginReward>("UIPopupDialog_Event_LoginReward", false, delegate (UI.UIPopupDialog_Event_LoginReward dlg)
            {
                // 함수 정의로 초기화한다.
                dlg.InitInfo();
            });
        }
    }
    protected override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, System.Object arg1, System.Object arg2)
    {

    }

    /// <summary>
    /// <para>UI 이벤트가 발생하였을때 동작하는 로직</para>
    /// </summary>
    /// <param name="uiEvent"> UIEvent</param>
    /// <param name="args"> 이벤트시 넘겨받을 데이터</param>
    protected override void OnUIEvent(System.Enum uiEvent, params System.Object[] args)
    {
        if (uiEvent.Equals(UI.UIEvent.Event_Review))
        {
            Send_Review();
        }
        else if (uiEvent.Equals(UI.UIEvent.Event_Login))
        {
            Send_Login();
        }
    }

    /// <summary>
    /// <para>로그인 이벤트를 스케줄에 등록한다.</para>
    /// </summary>
    private void AddEventLoginEvent()
    {
        // Called on first load and on daily reload, so each day re-checks which login events are
        // active.
        System.DateTime TempNow = UI.Utililty.GetCurrentServiceTime();

        System.Collections.IDictionaryEnumerator TempEnum = ExcelData.DataManager.Data_EventLogin.GetEnumerator();
        while (TempEnum.MoveNext())
        {
            // 로그인 이벤트 엑셀
            ExcelData.Data_EventLogin TempData = TempEnum.Value as ExcelData.Data_EventLogin;
            // The IsExist check by Id stops a reload from scheduling the same entry twice while
            // one is still pending.
            if (TempData.IsRange(TempNow) && false == ScheduleManager.IsExist(ScheduleEvent.Event_Login, TempData.Id))
            {
                // The start time is the current service time; the end is TempData.Time parsed with
                // the device's culture, and both are converted with an offset of 0.
                ScheduleManager.Add(ScheduleEvent.Event_Login,
                    UnixDateTimeHelper.ToUnixTimeTotalSecond(TempNow, 0),
                    UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.Parse(TempData.Time), 0),
                    TempData.Id);
            }

        }
    }

    /// <summary>
    /// <para>보상받을 리뷰 이벤트 정보 값을 얻어온다.</para>
    /// </summary>
    public void Send_Review()
    {
        NetCommon.C2S_Event_Review TempPacket = new NetCommon.C2S_Event_Review();
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(TempPacket);
    }

    /// <summary>
    /// <para>보상받을 로그인 이벤트 정보 값을 얻어온다.</para>
    /// </summary>
    public void Send_Login()
    {
        NetCommon.C2S_Event_Login TempPacket = new NetCommon.C2S_Event_Login();
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(TempPacket);
    }
}
