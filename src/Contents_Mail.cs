/*
 * Drives the mail screen. UI events registered in OnInitialize become list, read and accept-gift
 * requests to the game server, and successful responses go to the UI through UIContentsUpdater
 * using this class's Event values. A read response also opens a popup. It shows the item-content
 * dialog when the mail, found by SN in the stored Mail_List data, carries any reward, and the
 * plain content dialog otherwise. Read and accept requests carry only the mail serial number; the
 * list request has no fields.
 */
using System;
using InGame;
using NetCommon;
using NetCommon.Client;
using UI;
using UnityEngine;
using Utility;

public class Contents_Mail : AContentsController
{
    #region IContentsController 구현
    /// <summary>
    /// Raised to the UI on success; Mail_Read and Mail_AcceptGift pass the mail SN as the extra
    /// argument.
    /// </summary>
    public enum Event
    {
        Mail_List,
        Mail_Read,
        Mail_AcceptGift,
    }

    protected override void OnInitialize()
    {
        // Registering LobbyScene_Loaded means the mail list is requested each time the lobby
        // loads, without the player opening mail.
        UIEventCallback.Add(UIEvent.LobbyScene_Loaded, OnUIEvent);
        UIEventCallback.Add(UIEvent.MailList, OnUIEvent);
        UIEventCallback.Add(UIEvent.MailRead, OnUIEvent);
        UIEventCallback.Add(UIEvent.MailAcceptGift, OnUIEvent);
    }
    protected override void OnNetworkEvent(PacketBase packet)
    {
        HTTP_S2C_PacketBase res = packet as HTTP_S2C_PacketBase;
        if (res.ErrorCodeEnum != NetCommon.ErrorCode.Success)
        {
            return;
        }

        if (packet.packetType == NetCommon.PacketType.Mail_List)
        {
            NetCommon.S2C_Mail_List res2 = packet as NetCommon.S2C_Mail_List;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                UIContentsUpdater.EventCall(Contents_Mail.Event.Mail_List);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Mail_Read)
        {
            NetCommon.S2C_Mail_Read res2 = packet as NetCommon.S2C_Mail_Read;
            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                UIContentsUpdater.EventCall(Contents_Mail.Event.Mail_Read, res2.SN);

                // Looks up the read mail by SN in the stored list response. If Find gives null, no
                // popup opens, though the Mail_Read UI event has already been raised above.
                NetCommon.MailInfo info = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Mail_List>(NetCommon.PacketType.Mail_List).Find(res2.SN);

                if (info == null)
                    return;
                
                // Any reward item, or a positive coin, ruby, advanced hammer, normal hammer or HP
                // count, counts as a reward.
                if(info.RewardItemList.Count > 0||info.Coin>0||info.Ruby>0||info.AdvancedHammer>0||info.NormalHammer>0||info.HpCount>0)
                {
                    UIScreen_Popup.Show<UIPopupDialog_MailItemContent>("UIPopupDialog_MailItemContent", false,
                    dlg =>
                    {
                        dlg.InitInfo(res2);
                    });
                }
                else
                {
                    UIScreen_Popup.Show<UIPopupDialog_MailContent>("UIPopupDialog_MailContent", false,
                    dlg =>
                    {
                        dlg.InitInfo(res2);
                    });
                }
            
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Mail_AcceptGift)
        {
            NetCommon.S2C_Mail_AcceptGift res2 = packet as NetCommon.S2C_Mail_AcceptGift;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // The UI event fires before the sound; both need a successful response.
                UIContentsUpdater.EventCall(Contents_Mail.Event.Mail_AcceptGift, res2.SN);
                BattleUtil.PlaySound(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Sound_Mail_Item_Get);
            }
        }
    }
    protected override void OnScheduleEvent (ScheduleInfo packet) { }
    protected override void OnGameEvent (GameEvent eventType, RPG_Player rpg, object arg1, object arg2) { }

    #endregion 

    #region IContentBase 구현
    protected override void OnUIEvent(Enum uiEvent, params object[] args)
    {
        if (uiEvent.Equals(UIEvent.LobbyScene_Loaded))
        {
            Send_MailList();
        }

        if (uiEvent.Equals(UIEvent.MailList))
        {
            Send_MailList();
        }
        else if (uiEvent.Equals(UIEvent.MailRead))
        {
            // args[0] must be a boxed long SN; a boxed int here would make the unboxing cast
            // throw.
            Send_MailRead((long)args[0]);
        }
        else if (uiEvent.Equals(UIEvent.MailAcceptGift))
        {
            Send_MailAcceptGift((long)args[0]);
        }
    }
    #endregion

    #region Contents_Mail
    
    public void Send_MailList()
    {
        NetCommon.C2S_Mail_List req = new NetCommon.C2S_Mail_List();
        NetManager.Instance.SendToGame(req);
    }

    public void Send_MailRead(long sn)
    {
        NetCommon.C2S_Mail_Read req = new NetCommon.C2S_Mail_Read();
        req.SN = sn;
        NetManager.Instance.SendToGame(req);
    }

    public void Send_MailAcceptGift(long sn)
    {
        NetCommon.C2S_Mail_AcceptGift req = new NetCommon.C2S_Mail_AcceptGift();
        req.SN = sn;
        NetManager.Instance.SendToGame(req);
    }

    #endregion
}
