/// <summary>
/// Relays friend actions between the UI and the game server. OnInitialize registers OnUIEvent for
/// five UI events, and OnUIEvent reads the request value from args and calls a Send_ method that
/// builds the matching C2S packet and sends it through NetManager. Replies reach OnNetworkEvent,
/// which drops any non-success packet and posts each successful friend reply to UIContentsUpdater
/// under the Event value of the same name, with the packet as its argument.
/// </summary>
public class Contents_Friend : AContentsController
{
    /// <summary>
    /// Values posted to UIContentsUpdater when a friend reply succeeds; listeners receive the S2C
    /// packet and must cast it to the type matching the value, e.g. S2C_Friend_Remove for
    /// Friend_Remove.
    /// </summary>
    public enum Event
    {
        Friend_List,
        Friend_AddRequest,
        Friend_AddSummit,
        Friend_AddReject,
        Friend_Remove,
        Friend_SendGift,
    }

    /// <summary>
    /// 리플렉션을 위한 생성자
    /// </summary>
    public Contents_Friend() { }

    /// <summary>
    ///  재정의된 로직 초기화
    /// </summary>
    protected override void OnInitialize()
    {
        // All five events route to the one OnUIEvent, which branches on the event value;
        // ContentsController.Initialize empties this registry before controllers initialize.
        UI.UIEventCallback.Add(UI.UIEvent.Friend_List, this.OnUIEvent);
        UI.UIEventCallback.Add(UI.UIEvent.Friend_AddRequest, this.OnUIEvent);
        UI.UIEventCallback.Add(UI.UIEvent.Friend_AddSummit, this.OnUIEvent);
        UI.UIEventCallback.Add(UI.UIEvent.Friend_Remove, this.OnUIEvent);
        UI.UIEventCallback.Add(UI.UIEvent.Friend_SendGift, this.OnUIEvent);
    }

    /// <summary>
    /// 재정의된 네트워크 이벤트 핸들러
    /// </summary>
    /// <param name="packet">패킷</param>
    protected override void OnNetworkEvent(NetCommon.PacketBase packet)
    {
        // Failed replies stop here without touching the UI; any error popup comes from
        // ContentsController.Delegate_OnReceive.
        NetCommon.HTTP_S2C_PacketBase TempPacket = packet as NetCommon.HTTP_S2C_PacketBase;
        if (NetCommon.ErrorCode.Success != TempPacket.ErrorCodeEnum)
        {
            return;
        }

        if (packet.packetType == NetCommon.PacketType.InitializeLoading)
        {
        }
        else if (packet.packetType == NetCommon.PacketType.Friend_List)
        {
            NetCommon.S2C_Friend_List result = packet as NetCommon.S2C_Friend_List;
            if (NetCommon.ErrorCode.Success == result.ErrorCodeEnum)
            {
                // The whole reply packet is passed on, so UI code reads the list from
                // S2C_Friend_List itself.
                UI.UIContentsUpdater.EventCall(Event.Friend_List, result);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Friend_AddRequest)
        {
            NetCommon.S2C_Friend_AddRequest result = packet as NetCommon.S2C_Friend_AddRequest;
            if (NetCommon.ErrorCode.Success == result.ErrorCodeEnum)
            {
                UI.UIContentsUpdater.EventCall(Event.Friend_AddRequest, result);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Friend_AddSummit)
        {
            NetCommon.S2C_Friend_AddSummit result = packet as NetCommon.S2C_Friend_AddSummit;
            if (NetCommon.ErrorCode.Success == result.ErrorCodeEnum)
            {
                UI.UIContentsUpdater.EventCall(Event.Friend_AddSummit, result);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Friend_Remove)
        {
            NetCommon.S2C_Friend_Remove result = packet as NetCommon.S2C_Friend_Remove;
            if (NetCommon.ErrorCode.Success == result.ErrorCodeEnum)
            {
                UI.UIContentsUpdater.EventCall(Event.Friend_Remove, result);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Friend_SendGift)
        {
            NetCommon.S2C_Friend_SendGift result = packet as NetCommon.S2C_Friend_SendGift;
            if (NetCommon.ErrorCode.Success == result.ErrorCodeEnum)
            {
                UI.UIContentsUpdater.EventCall(Event.Friend_SendGift, result);
            }
        }
    }

    /// <summary>
    /// 재정의된 스케줄 이벤트 핸들러^
    /// </summary>
    /// <param name="info">스케줄 정보</param>
    protected override void OnScheduleEvent(ScheduleInfo info)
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
        if (uiEvent.Equals(UI.UIEvent.Friend_List))
        {
            Send_Friend_List();
        }
        else if (uiEvent.Equals(UI.UIEvent.Friend_AddRequest))
        {
            // Friend_AddRequest must be raised with a string nickname in args[0]; the other friend
            // events carry a uid instead.
            string nick = (string)args[0];
            Send_Friend_AddRequest(nick);
        }
        else if (uiEvent.Equals(UI.UIEvent.Friend_AddSummit))
        {
            // args[0] must be a boxed long: unboxing needs the exact type, so an int 7 would throw
            // InvalidCastException where 7L works. An empty args array throws
            // IndexOutOfRangeException.
            long uid = (long)args[0];
            Send_Friend_AddSummit(uid);
        }
        else if (uiEvent.Equals(UI.UIEvent.Friend_Remove))
        {
            long uid = (long)args[0];
            Send_Friend_Remove(uid);
        }
        else if (uiEvent.Equals(UI.UIEvent.Friend_SendGift))
        {
            long uid = (long)args[0];
            Send_Friend_SendGift(uid);
        }
    }

    /// <summary>
    /// 친구 목록 요청
    /// </summary>
    private void Send_Friend_List()
    {
        // The request carries no fields; OnNetworkEvent handles the PacketType.Friend_List reply.
        NetCommon.C2S_Friend_List TempPacket = new NetCommon.C2S_Friend_List();
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(TempPacket);
    }

    /// <summary>
    /// 유저 친구신청
    /// </summary>
    /// <param name="nick">닉네임</param>
    private void Send_Friend_AddRequest(string nick)
    {
        NetCommon.C2S_Friend_AddRequest TempPacket = new NetCommon.C2S_Friend_AddRequest();
        // Requests name the target by nickname, while accept, remove and gift name it by
        // FriendUID.
        TempPacket.NickName = nick;

        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(TempPacket);
    }

    /// <summary>
    /// 친구 수락
    /// </summary>
    /// <param name="uid">친구 uid</param>
    private void Send_Friend_AddSummit(long uid)
    {
        NetCommon.C2S_Friend_AddSummit TempPacket = new NetCommon.C2S_Friend_AddSummit();
        // The uid comes straight from the UI event argument; OnNetworkEvent forwards a successful
        // Friend_AddSummit reply to the UI.
        TempPacket.FriendUID = uid;

        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(TempPacket);
    }

    /// <summary>
    /// 친구 삭제
    /// </summary>
    /// <param name="uid">친구 uid</param>
    private void Send_Friend_Remove(long uid)
    {
        NetCommon.C2S_Friend_Remove TempPacket = new NetCommon.C2S_Friend_Remove();
        TempPacket.FriendUID = uid;

        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(TempPacket);
    }

    /// <summary>
    /// 선물 보내기
    /// </summary>
    /// <param name="uid">상대방 uid</param>
    private void Send_Friend_SendGift(long uid)
    {
        NetCommon.C2S_Friend_SendGift TempPacket = new NetCommon.C2S_Friend_SendGift();
        // A successful reply is posted as Event.Friend_SendGift, where UI listeners pick up the
        // S2C_Friend_SendGift packet.
        TempPacket.FriendUID = uid;

        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(TempPacket);
    }
}
