/*
 * Tutorial item that completes when a packet of type ReceiveType arrives, found by listening on
 * the network manager's static receive delegate.
 */
using UnityEngine;

using UI;

using System.Collections.Generic;

using NetCommon;
using Utility;

namespace UI
{
	public class UIWidget_TutorialStepContents_NetworkEvent : UIWidget_TutorialStepContents
	{
		[SerializeField]
		private	PacketType		ReceiveType = 0;

		protected override void OnAddContentsUpdater()
		{
			NetCommon.Client.NetManager._Delegate_OnReceive += OnPacketReceive;
		}
		protected override void OnRemoveContentsUpdater()
		{
			// Unsubscribing here stops the static delegate from calling into a removed widget.
			NetCommon.Client.NetManager._Delegate_OnReceive -= OnPacketReceive;
			UIContentsUpdater.Remove(gameObject);
		}
		private void OnPacketReceive(NetCommon.PacketBase packet)
		{
			if(packet.packetType == ReceiveType)
			{
				Complete();
			}
		}
	}
}
