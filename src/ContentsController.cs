/*
 * Wires the game's content controllers into shared event sources and the network layer. Each
 * controller is a static field created once. Initialize clears the UI callback registries and then
 * runs every controller's AContentsController.Initialize, which re-registers its schedule, network
 * and game handlers before its OnInitialize adds UI handlers. InitNetworkPopoup installs the send,
 * receive and error hooks that show the blocking dialog and error popups, and Update feeds the
 * current time to ScheduleManager.
 */
using NetCommon;
public static class ContentsController
{
    public static Contents_Hero         Hero = new Contents_Hero();
    public static Contents_Rune         Rune = new Contents_Rune();
    public static Contents_Tactic           Tactic = new Contents_Tactic();
    public static Contents_BattleDeck   BattleDeck = new Contents_BattleDeck();
    public static Contents_Bag          Bag = new Contents_Bag();
    public static Contents_Mail         Mail = new Contents_Mail();
    public static Contents_Quest        Quest = new Contents_Quest();
    public static Contents_Friend       Friend = new Contents_Friend();
    public static Contents_Tutorial     Tutorial = new Contents_Tutorial();
    public static Contents_TreasureChest TreasureChest = new Contents_TreasureChest();
    public static Contents_Arena        Arena = new Contents_Arena();
    public static Contents_Shop         Shop = new Contents_Shop();
    public static Contents_Alarm        Alarm = new Contents_Alarm();
    public static Contents_Guide        Guide = new Contents_Guide();
    public static Contents_LocalPush    LocalPush = new Contents_LocalPush();
    public static Contents_Event        Event = new Contents_Event();

    /// <summary>
    /// 모든 컨텐츠별 초기화 로직
    /// </summary>
    public static void Initialize()
    {
        // These are emptied first because the base Initialize pairs a Remove with each Add only
        // for schedule, network and game receivers, while OnInitialize overrides such as
        // Contents_Friend's just call UIEventCallback.Add.
        UI.UIEventCallback.RemoveAll();
        UI.UIContentsUpdater.RemoveAll();

        Hero.Initialize();
        Rune.Initialize();
        Tactic.Initialize();
        BattleDeck.Initialize();
        Arena.Initialize();
        Shop.Initialize();
        Bag.Initialize();
        Mail.Initialize();
        Quest.Initialize();
        Friend.Initialize();
        Tutorial.Initialize();
        TreasureChest.Initialize();
        Alarm.Initialize();
        Guide.Initialize();
        LocalPush.Initialize();
        Event.Initialize();
    }

    /// <summary>
    /// 네트워크 오류에 대한 로직을 초기화한다.
    /// </summary>
    public static void InitNetworkPopoup()
    {
        // Plain assignment replaces any previous hook, so repeated calls leave one handler of each
        // kind in place.
        NetCommon.Client.NetManager._Delegate_OnSend = Delegate_OnSend;
        NetCommon.Client.NetManager._Delegate_OnReceive = Delegate_OnReceive;
        NetCommon.Client.NetManager._Delegate_OnReceiveError = Delegate_OnReceiveError;
    }

    /// <summary>
    /// 서버로 패킷이 송신될 때 호출되는 콜백 로직
    /// </summary>
    /// <param name="packet">송신 패킷</param>
    public static void Delegate_OnSend(NetCommon.PacketBase packet)
    {
        // Shown on every send and closed by Delegate_OnReceive, so the dialog stays up from a
        // request until a packet arrives.
        UI.UIScreen_SystemPopup.instance.ShowDlg<UI.UIPopupDialog_NetworkEventBlock>("UIPopupDialog_NetworkEventBlock", false, delegate (UI.UIPopupDialog_NetworkEventBlock dlg)
        {

        });
    }

    /// <summary>
    /// 서버로부터 패킷이 수신되었을 때 호출되는 콜백 로직
    /// </summary>
    /// <param name="packet">수신 패킷</param>
    public static void Delegate_OnReceive(NetCommon.PacketBase packet)
    {
        // Hidden before the error checks so the dialog closes for failed replies as well as
        // successful ones.
        UI.UIScreen_SystemPopup.instance.HideChild<UI.UIPopupDialog_NetworkEventBlock>();

        NetCommon.HTTP_S2C_PacketBase TempPacket = packet as NetCommon.HTTP_S2C_PacketBase;

        // Success needs no global handling here; each controller's OnNetworkEvent deals with the
        // result.
        if (NetCommon.ErrorCode.Success == TempPacket.ErrorCodeEnum)
        {
            return;
        }

        UnityEngine.Debug.LogError(TempPacket.ErrorCodeEnum.ToString());

        // Codes without a branch below are only logged; Invalid_DeserializeError and
        // Invalid_Packet share one popup.
        if(TempPacket.ErrorCodeEnum == NetCommon.ErrorCode.NotEnough_Coin)
        {
            UI.UIScreen_SystemPopup.ErrorPopup_Coin();
        }
        else if (TempPacket.ErrorCodeEnum == NetCommon.ErrorCode.NotEnough_Ruby)
        {
            UI.UIScreen_SystemPopup.ErrorPopup_Ruby();
        }
        else if (TempPacket.ErrorCodeEnum == NetCommon.ErrorCode.TimeOut_ReturnToSession)
        {
            UI.UIScreen_SystemPopup.ErrorPopup_GotoSession();
        }
        else if (TempPacket.ErrorCodeEnum == NetCommon.ErrorCode.Invalid_ClientVersion)
        {
            UI.UIScreen_SystemPopup.ShowGotoMarketPopup();
        }
        else if (TempPacket.ErrorCodeEnum == NetCommon.ErrorCode.Invalid_DeserializeError ||
                 TempPacket.ErrorCodeEnum == NetCommon.ErrorCode.Invalid_Packet) 
        {
            UI.UIScreen_SystemPopup.ShowInvalidError();
        }
        else if(TempPacket.ErrorCodeEnum == NetCommon.ErrorCode.Invalid_Redis_User)
        {
            UI.UIScreen_SystemPopup.ShowInvalidUser();
        }
    }

    /// <summary>
    /// 통신 에러 발생시 호출되는 로직
    /// </summary>
    /// <param name="packet">송신된 패킷</param>
    /// <param name="onRetry">재시도 하는 경우 호출될 콜백</param>
    public static void Delegate_OnReceiveError(NetCommon.PacketBase packet, System.Action onRetry)
    {
        // The first callback retries through the onRetry handed in by NetManager, and the second
        // quits the application.
        UI.UIScreen_SystemPopup.PopupNetworkError(delegate ()
        {
            onRetry();
        },
        delegate ()
        {
            GameApplication.Quit();
        }
        );
    }

    /// <summary>
    /// GameManager 에서 호출된다.
    /// </summary>
    public static void Update()
    {
        // Current UTC time, converted with the DataManager.GMT setting into Unix seconds, is the
        // clock that ScheduleManager is advanced with on each call.
        long time = UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, ExcelData.DataManager.GMT);
        ScheduleManager.Update(time);
    }
}
