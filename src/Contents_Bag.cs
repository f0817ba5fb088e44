/*
 * Sells bag items: a UI sell request with serial number, id and count becomes a C2S_Item_Sell
 * packet sent to the game server. A successful S2C_Item_Sell reply is passed to UI listeners as
 * Event.ItemSell and plays the sell sound. The UI callback is registered in OnInitialize.
 */
using System;
using NetCommon;
using NetCommon.Client;
using UI;
using Utility;
using InGame;

public class Contents_Bag : AContentsController
{
    public enum Event
    {
        ItemSell = 0,
    }

    public Contents_Bag() : base() { }

    protected override void OnInitialize()
    {
        UIEventCallback.Add(UIEvent.ItemSell, OnUIEvent);
    }

    protected override void OnNetworkEvent(PacketBase packet)
    {
        if (packet.packetType == PacketType.Item_Sell)
        {
            var tpkt = packet as S2C_Item_Sell;
            // Replies without Success are dropped, with no UI update and no sound.
            if (tpkt.ErrorCodeEnum == ErrorCode.Success)
            {
                UIContentsUpdater.EventCall(Event.ItemSell, tpkt.Info);
                Singleton<GameManagerInterface>.Instance.PlaySound(Singleton<GameConstData>.Instance.InGameEffectList.Sound_Item_Sell);
            }
        }
    }

    protected override void OnScheduleEvent(ScheduleInfo packet)
    {
        
    }

    protected override void OnGameEvent(GameEvent eventType, RPG_Player rpg, object arg1, object arg2)
    {
        
    }

    protected override void OnUIEvent(Enum uiEvent, params object[] args)
    {
        if (uiEvent.Equals(UIEvent.ItemSell))
        {
            // args must hold the serial number, id and count in that order, boxed as long, int and
            // int, or the casts throw.
            var sn = (long)args[0];//item sn
            var id = (int)args[1];//item id

            var count = (int)args[2];//item count
            Send_ItemSell(sn, id, count);
        }
    }

    private void Send_ItemSell(long SN, int id, int count)
    {
        var pkt = new C2S_Item_Sell();
        pkt.ItemID= id;
        pkt.ItemCount = count;
        pkt.SN = SN;

        // No result comes back here; the outcome arrives later through OnNetworkEvent.
        Singleton<NetManager>.Instance.SendToGame(pkt);
    }

}
