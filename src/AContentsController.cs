/// <summary>
/// Base for every feature module; Initialize wires the module to schedule, network and game event
/// sources, and subclasses register UI events in OnInitialize.
/// </summary>
public abstract class AContentsController
{
    /// <summary>
    /// 로직 초기화
    /// </summary>
    protected abstract void OnInitialize();

    /// <summary>
    /// 네트워크 이벤트 핸들러
    /// </summary>
    /// <param name="packet">패킷</param>
    protected abstract void OnNetworkEvent(NetCommon.PacketBase packet);

    /// <summary>
    /// 스케줄 이벤트 핸들러
    /// </summary>
    /// <param name="packet">스케줄 정보</param>
    protected abstract void OnScheduleEvent(ScheduleInfo packet);

    /// <summary>
    /// <para>게임 이벤트 핸들러</para>
    /// <para>* 사용 예</para>
    /// <para>- 게임 이벤트가 존재하는 경우</para>
    /// <para>Utility.Singleton.instance.EventCall(GameEvent.Camera_FocusOn, this, null, null);</para>
    /// <para>OnGameEvent(GameEvent.Camera_FocusOn, this, null, null);</para>        
    /// </summary>
    /// <param name="eventType">이벤트 유형</param>
    /// <param name="rpg">발신자</param>
    /// <param name="arg1">이벤트 파라미터</param>
    /// <param name="arg2">이벤트 파라미터</param>
    protected abstract void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, System.Object arg1, System.Object arg2);

    /// <summary>
    /// <para>UI 이벤트 핸들러</para>
    /// <para>* 사용 예</para>
    /// <para>- UI 이벤트가 존재하는 경우</para>
    /// <para>UIContentsUpdater.EventCall(UIEvent.InGameScene_Camera, this, args);</para>
    /// <para>OnUIEvent(UIEvent.InGameScene_Camera, args);</para>
    /// </summary>
    /// <param name="uiEvent">이벤트 유형</param>
    /// <param name="args">이벤트 파라미터</param>
    protected abstract void OnUIEvent(System.Enum uiEvent, params System.Object[] args);

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        // Removing before adding keeps Initialize repeatable: a second call leaves one
        // registration instead of delivering each event twice.
        ScheduleManager.RemoveEventReceiver(this.OnScheduleEvent);
        ScheduleManager.AddEventReceiver(this.OnScheduleEvent);

        // Same remove-then-add pattern, so re-initialising does not double-handle packets.
        NetCommon.NetReceiveCallback.RemoveReceiveCallback(this.OnNetworkEvent);
        NetCommon.NetReceiveCallback.AddReceiveCallback(this.OnNetworkEvent);

        Utility.Singleton<InGame.GameManagerInterface>.Instance.RemoveGameEventReceiver(this.OnGameEvent);
        Utility.Singleton<InGame.GameManagerInterface>.Instance.AddGameEventReceiver(this.OnGameEvent);

        // Runs last, after the base receivers are in place, so subclass setup can rely on them
        // being registered.
        this.OnInitialize();
    }
}
