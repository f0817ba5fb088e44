/*
 * Guide step that advances when the network layer receives a packet of the configured ReceiveType.
 */
using UnityEngine;

using NetCommon;
using NetCommon.Client;
using ExcelData;
using System.Collections.Generic;

namespace UI
{
    public class UIWidget_GuideStepContents_NetworkEvent : UIWidget_GuideStepContents
    {
        [SerializeField]
        NetCommon.PacketType ReceiveType;

        protected override void OnAddContentsUpdater()
        {
            NetManager._Delegate_OnReceive += OnPacketReceive;
        }

        protected override void OnRemoveContentsUpdater()
        {
            // Unsubscribing here pairs with the subscription in OnAddContentsUpdater, so the
            // handler stops receiving packets once this step's updaters are removed.
            NetManager._Delegate_OnReceive -= OnPacketReceive;
            UIContentsUpdater.Remove(gameObject);
        }

        void OnPacketReceive(PacketBase packet)
        {
            if (packet.packetType == ReceiveType)
            {
                Complete();
            }
        }
    }
}
