/*
 * Relays rune-table actions between the UI and the server. UI events for destroy, switch and
 * move-to-inventory carry a HeroInfo plus a slot ID or rune SN, and become Rune_TableRemove,
 * Rune_TablePush and Rune_TablePop requests. Successful responses look up the hero in
 * NetDataContainer and raise the matching Event. The event carries the hero, a slot or direction,
 * and the rune SN, and only removal plays a sound.
 */
using System;
using InGame;
using NetCommon;
using NetCommon.Client;
using UI;
using UnityEngine;
using Utility;

public class Contents_Rune : AContentsController
{
    #region IContentsController 구현
    /// <summary>
    /// Each event passes three arguments: the HeroInfo, then a slot ID or direction, then a rune
    /// SN.
    /// </summary>
    public enum Event
    {
        Rune_TableRemove,
        Rune_TablePush,
        Rune_TablePop,
    }

    protected override void OnInitialize()
    {
        UIEventCallback.Add(UIEvent.RuneDestroy, OnUIEvent);
        UIEventCallback.Add(UIEvent.RuneMoveToInven, OnUIEvent);
        UIEventCallback.Add(UIEvent.RuneSwitch, OnUIEvent);
    }
    protected override void OnScheduleEvent(ScheduleInfo packet) { }
    protected override void OnGameEvent(GameEvent eventType, RPG_Player rpg, object arg1, object arg2) { }
    protected override void OnNetworkEvent(PacketBase packet)
    {
        HTTP_S2C_PacketBase res = packet as HTTP_S2C_PacketBase;
        if (res.ErrorCodeEnum != NetCommon.ErrorCode.Success)
        {
            return;
        }

        if (packet.packetType == NetCommon.PacketType.Rune_TableRemove)
        {
            NetCommon.S2C_Rune_TableRemove res2 = packet as NetCommon.S2C_Rune_TableRemove;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.HeroInfo hero = NetDataContainer.GetHeroInfo(res2.HeroID);
                UIContentsUpdater.EventCall(Contents_Rune.Event.Rune_TableRemove, hero, res2.SlotId, res2.RuneSN);
                BattleUtil.PlaySound(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Sound_Rune_Remove);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Rune_TablePush)
        {
            NetCommon.S2C_Rune_TablePush res2 = packet as NetCommon.S2C_Rune_TablePush;

            if(res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.HeroInfo hero = NetDataContainer.GetHeroInfo(res2.HeroID);
                ItemInfo item = NetDataContainer.GetItemInfo(res2.RuneSN);
                // For push, the middle argument is the rune's Direction from the item's RuneInfo,
                // not a slot; the item is fetched from NetDataContainer by RuneSN.
                UIContentsUpdater.EventCall(Contents_Rune.Event.Rune_TablePush, hero, item.RuneInfo.Direction, res2.RuneSN);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Rune_TablePop)
        {
            NetCommon.S2C_Rune_TablePop res2 = packet as NetCommon.S2C_Rune_TablePop;

            if(res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.HeroInfo hero = NetDataContainer.GetHeroInfo(res2.HeroID);
                // Pop reports the response's SN field together with the slot it was taken from.
                UIContentsUpdater.EventCall(Contents_Rune.Event.Rune_TablePop, hero, res2.SlotId, res2.SN);
            }
        }
    }
    #endregion 

    #region Contents_Rune

    /// <summary>
    /// The three senders are private and reached only through OnUIEvent below.
    /// </summary>
    void Send_RuneTableRemove(int heroID, int slotID, long SN)
    {
        NetCommon.C2S_Rune_TableRemove req = new NetCommon.C2S_Rune_TableRemove();
        req.HeroID = heroID;
        req.SlotId = slotID;
        req.RuneSN = SN;
        NetManager.Instance.SendToGame(req);
    }
    void Send_RuneTablePush(int heroID, long SN)
    {
        NetCommon.C2S_Rune_TablePush req = new NetCommon.C2S_Rune_TablePush();
        req.HeroID = heroID;
        req.RuneSN = SN;
        NetManager.Instance.SendToGame(req);
    }
    void Send_RuneTablePop(int heroID, int slotID)
    {
        NetCommon.C2S_Rune_TablePop req = new NetCommon.C2S_Rune_TablePop();
        req.HeroID = heroID;
        req.SlotId = slotID;
        NetManager.Instance.SendToGame(req);
    }
    #endregion
    #region flow

    /// <summary>
    /// args[0] is a HeroInfo. args[1] is a boxed int slot ID for destroy and move-to-inventory, and
    /// a boxed long SN for switch. The wrong boxed type throws InvalidCastException.
    /// </summary>
    protected override void OnUIEvent(Enum uiEvent, params object[] args)
    {
        if(uiEvent.Equals(UIEvent.RuneDestroy))
        {
            var hero = (NetCommon.HeroInfo)args[0];
            int slotID = (int)args[1];
            
            // An SN of zero or less in the slot means nothing to remove, so no request is sent;
            // slotID must be a valid index into RuneSNList.
            if(hero.RuneSNList[slotID] > 0)
                Send_RuneTableRemove(hero.ID, slotID, hero.RuneSNList[slotID]);
        }
        else if(uiEvent.Equals(UIEvent.RuneSwitch))
        {
            var hero = (NetCommon.HeroInfo)args[0];
            long sn = (long)args[1];

            Send_RuneTablePush(hero.ID, sn);
        }
        else if(uiEvent.Equals(UIEvent.RuneMoveToInven))
        {
            var hero = (NetCommon.HeroInfo)args[0];
            int slotID = (int)args[1];

            Send_RuneTablePop(hero.ID, slotID);
        }
    }
    #endregion
}
