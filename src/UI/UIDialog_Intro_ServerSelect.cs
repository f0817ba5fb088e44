/*
 * Handles server selection in the intro without user input. It asks the auth server for game
 * server info, sends ConnectGame for the first server in the returned list when the GameServerInfo
 * reply arrives, and tells the intro screen that selection is done when the ConnectGame reply
 * arrives. Replies come through a packet callback that is registered at start and removed when the
 * dialog is destroyed.
 */
using NetCommon;
using NetCommon.Client;
using UnityEngine;
using UI;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Intro/UIDialog_Intro_ServerSelect")]
    public class UIDialog_Intro_ServerSelect : UIDialogBase
    {
        UIScreen_Intro _IntroScreen; 

        protected override void OnStartUI() 
        {
            _IntroScreen = Parent as UIScreen_Intro; 
            if (null == _IntroScreen)
            {
                Debug.LogWarning("UIDialog_Intro_ServerSelect is not intro screen child \n"); 
            }

            NetReceiveCallback.RemoveReceiveCallback(OnPacketReceive);
            NetReceiveCallback.AddReceiveCallback(OnPacketReceive);
            
            SendServerInfo();
        }

        protected override void OnDestroyUI()
        {
            NetReceiveCallback.RemoveReceiveCallback(OnPacketReceive);
        }

        void OnPacketReceive(PacketBase packet)
        {
            if (GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_ServerSelect] OnReceive {0} \n ", packet.packetType)); 
            }

            switch (packet.packetType)
            {
            case PacketType.GameServerInfo:
                SendConnectGame();
                break; 
            case PacketType.ConnectGame:
                _IntroScreen.OnServerSelectComplete();
                break; 
            }
        }

        void UpdateServerInfoUI()
        {
        }

        void SendServerInfo()
        {
            // Logging checks GameApplication.IsExist first, and sending is skipped when NetManager
            // does not exist, so both senders quietly do nothing without those singletons.
            if (GameApplication.IsExist() &&
                GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_ServerSelect] SendServerInfo \n")); 
            }

            C2S_GameServerInfo gameServerInfo = new C2S_GameServerInfo();
            if (NetManager.IsExist())
            {
                NetManager.Instance.SendToAuth(gameServerInfo);
            }
        }

        void SendConnectGame()
        {
            if (GameApplication.IsExist() &&
                GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_ServerSelect] SendConnectGame \n")); 
            }

            C2S_ConnectGame connectGame = new C2S_ConnectGame();
            // Takes InfoList[0] from the stored GameServerInfo reply, so that list must hold at
            // least one server.
            connectGame.GameServerID = NetDataContainer.GetData<S2C_GameServerInfo>(PacketType.GameServerInfo).InfoList[0].ID;
            if (NetManager.IsExist())
            {
                NetManager.Instance.SendToAuth(connectGame);
            }
        }

        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Sends ConnectGame again with the same first-server choice that the automatic flow uses.
        /// </summary>
        public void OnButtonEnter()
        {
            SendConnectGame(); 
        }

        public void OnButtonBack()
        {
        }
    }
}
