/*
 * Shows the loading step of the intro. It initializes content, loads managers from asset bundles
 * while driving a progress bar, rotates a random tip every two seconds, and once loading ends
 * sends C2S_InitializeLoading to the game server. The InitializeLoading reply, caught by the
 * registered packet callback, is forwarded to the intro screen, and the callback is removed again
 * when the dialog is destroyed.
 */
using NetCommon;
using NetCommon.Client;
using UnityEngine;
using System;
using UI;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Intro/UIDialog_Intro_Loading")]
    public class UIDialog_Intro_Loading : UIDialogBase
    {
        [SerializeField]
        UILabel _Label_Message;

        [SerializeField]
        UIProgressBar _Progress_Loading;    

        UIScreen_Intro _IntroScreen; 
        
        protected override void OnStartUI() 
        {
            // 컨텐츠 초기화
            ContentsController.Initialize(); 
            _IntroScreen = Parent as UIScreen_Intro; 
            if (null == _IntroScreen)
            {
                Debug.LogError("UIDialog_Intro_Loading is not intro screen child \n"); 
            }

            _Progress_Loading.value = 0f; 

            // The handler is removed before it is added, so a repeated start does not register it
            // a second time.
            NetReceiveCallback.RemoveReceiveCallback(OnPacketReceive);
            NetReceiveCallback.AddReceiveCallback(OnPacketReceive);
            UpdateProgress(0f); 

            GameApplication.Instance.LoadManagerFromAssetBundle(OnGameApplication_LoadCompleteManager, OnGameApplication_LoadManager); 

            // Calls SetRandomMessage by name at once and then every 2 seconds until SendInitInfo
            // cancels it.
            InvokeRepeating("SetRandomMessage", 0, 2);
        }

        void OnGameApplication_LoadCompleteManager()
        {
            SendInitInfo(); 
        }

        void OnGameApplication_LoadManager(int cur, int max)
        {
            // Casting both operands to float avoids integer division, so 3 of 4 gives 0.75 rather
            // than 0.
            float rate = (float)cur / (float)max; 

            UpdateProgress(rate);
        }

        protected override void OnDestroyUI()
        {
            NetReceiveCallback.RemoveReceiveCallback(OnPacketReceive);
        }

        void SetRandomMessage()
        {        
            // Random.Range with int arguments excludes the upper bound, so the IDs run from 1 to
            // 30.
            int randomID = UnityEngine.Random.Range(1, 31);        
            string strID = string.Format("IDS_Loading_Text_{0}", randomID);

            _Label_Message.text = UIScreen_Intro.GetString(strID);           
        }    

        void OnPacketReceive(PacketBase packet)
        {
            if (GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_Loading] OnReceive {0} \n", packet.packetType)); 
            }

            switch (packet.packetType)
            {
                case PacketType.InitializeLoading: 
                    _IntroScreen.OnLoadingComplete();
                    break; 
            }
        }

        void SendInitInfo()
        {
            // Progress is held at 99% while the reply to the init request is awaited.
            UpdateProgress(0.99f);
            CancelInvoke("SetRandomMessage"); 

            if (GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_Loading] C2S_InitializeLoading \n")); 
            }        

            C2S_InitializeLoading initLoading = new C2S_InitializeLoading();
            NetManager.Instance.SendToGame(initLoading);        
        }

        void UpdateProgress(float rate)
        {
            _Progress_Loading.value = rate; 
            _Progress_Loading.ForceUpdate(); 
        }
    }
}
