/// <summary>
/// Placeholder controller: every handler is empty except an error check, so a Cheat packet is
/// received but changes nothing on the client.
/// </summary>
public class Contents_Cheat : AContentsController
{
    /// <summary>
    /// 리플렉션을 위한 생성자
    /// </summary>
    public Contents_Cheat()
    {
    }

    /// <summary>
    /// 재정의된 로직 초기화
    /// </summary>
    protected override void OnInitialize()
    {
    }

    /// <summary>
    /// 재정의된 네트워크 이벤트 핸들러
    /// </summary>
    /// <param name="packet">패킷</param>
    protected override void OnNetworkEvent(NetCommon.PacketBase packet)
    {
        // The cast assumes every packet reaching this handler is an HTTP server response; any
        // other PacketBase would give null here and throw on the next line.
        NetCommon.HTTP_S2C_PacketBase TempPacket = packet as NetCommon.HTTP_S2C_PacketBase;
        if (NetCommon.ErrorCode.Success != TempPacket.ErrorCodeEnum)
        {
            return;
        }

        // Empty branch: Cheat responses are filtered here but have no client-side effect yet.
        if (packet.packetType == NetCommon.PacketType.Cheat)
        {
        }
    }

    /// <summary>
    /// 재정의된 스케줄 이벤트 핸들러^^
    /// </summary>
    /// <param name="packet">스케줄 정보</param>
    protected override void OnScheduleEvent(ScheduleInfo packet)
    {
    }

    /// <summary>
    /// <para>재정의된 게임 이벤트 핸들러</para>
    /// <para>* 사용 예</para>
    /// <para>- 게임 이벤트가 존재하는 경우</para>
    /// <para>Utility.Singleton.instance.EventCall(GameEvent.Camera_FocusOn, this, null, null);</para>
    /// <para>OnGameEvent(GameEvent.Camera_FocusOn, this, null, null);</para>        
    /// </summary>
    /// <param name="eventType">이벤트 유형</param>
    /// <param name="rpg">발신자</param>
    /// <param name="arg1">이벤트 파라미터</param>
    /// <param name="arg2">이벤트 파라미터</param>
    protected override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, System.Object arg1, System.Object arg2)
    {
    }

    /// <summary>
    /// <para>재정의된 UI 이벤트 핸들러</para>
    /// <para>* 사용 예</para>
    /// <para>- UI 이벤트가 존재하는 경우</para>
    /// <para>UIContentsUpdater.EventCall(UIEvent.InGameScene_Camera, this, args);</para>
    /// <para>OnUIEvent(UIEvent.InGameScene_Camera, args);</para>
    /// </summary>
    /// <param name="uiEvent">이벤트 유형</param>
    /// <param name="args">이벤트 파라미터</param>
    protected override void OnUIEvent(System.Enum uiEvent, params System.Object[] args)
    {
    }
}
