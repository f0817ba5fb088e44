/*
 * Runs the login step of the intro. It hides the login button, registers a packet handler and
 * signs in through GPGManager. Once authenticated, it asks the auth server for account info, then
 * logs in directly on success, or first creates the account when the server reports that it does
 * not exist and logs in after a successful creation. A successful login starts GCM registration
 * and tells the intro screen that login is complete, while failed creation or login is only
 * logged.
 */
using NetCommon;
using NetCommon.Client;
using UnityEngine;
using UI;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Intro/UIDialog_Intro_Login")]
    public class UIDialog_Intro_Login : UIDialogBase
    {
        [SerializeField]
        UIButton _Button_Login;

        UIScreen_Intro _IntroScreen;
        /// <summary>
        /// Set only when this dialog's own authentication call succeeds; it stays false when the
        /// user was already authenticated.
        /// </summary>
        bool _GPG_Login; 

        protected override void OnStartUI() 
        {
            _IntroScreen = Parent as UIScreen_Intro; 
            if (null == _IntroScreen)
            {
                Debug.LogError("UIDialog_Intro_Loading is not intro screen child \n"); 
            }

            SetVisibleLoginUI(false); 

            NetReceiveCallback.RemoveReceiveCallback(OnPacketReceive);
            NetReceiveCallback.AddReceiveCallback(OnPacketReceive);

            // Login starts by itself; the login button stays hidden and OnButtonLogin does
            // nothing.
            GPGLogin();
        }

        public void GPGLogin()
        {
            if (!GPGManager.Instance.Authenticated)
            {
                GPGManager.Instance.Authenticate(OnGPGLoginComplete);
            }
            else
            {
                SendAccountInfo();
            }
        }

        public void OnGPGLoginComplete(bool complete)
        {
            // On failure a network error popup offers retry, which runs GPGLogin again, or quit.
            if (!complete)
            {
                Debug.LogError("GPG 로그인 실패");            
                
                UIScreen_SystemPopup.PopupNetworkError(() => 
                {
                    GPGLogin();                
                },
                () => 
                {
                    GameApplication.Quit();                
                });

                return; 
            }

            Debug.Log("GPG 로그인 성공");
            _GPG_Login = true; 
            SendAccountInfo();
        }

        protected override void OnDestroyUI()
        {
            NetReceiveCallback.RemoveReceiveCallback(OnPacketReceive);
        }

        void OnPacketReceive(PacketBase packet)
        {
            if (GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_Login] OnReceive {0} \n", packet.packetType)); 
            }

            switch (packet.packetType)
            {
            case PacketType.Account_Info:
                // The packet is cast only to the base HTTP_S2C_PacketBase because only its error
                // code is read; a packet of another type casts to null and is ignored by the
                // handler.
                OnAccountInfo(packet as HTTP_S2C_PacketBase);
                break;
            case PacketType.Account_Create:
                OnAccountCreate(packet as S2C_Account_Create);
                break; 
            case PacketType.Account_Login:
                OnAccountLogin(packet as S2C_Account_Login);
                break; 
            }
        }

        void OnAccountInfo(HTTP_S2C_PacketBase packet)
        {
            if (null == packet)
            {
                return; 
            }

            // Error codes other than Success and Auth_Account_IsNotExist are dropped without a
            // log, and no further request is sent.
            if (ErrorCode.Success == packet.ErrorCodeEnum)
            {
                SendAccountLogin();
            }
            else if(ErrorCode.Auth_Account_IsNotExist == packet.ErrorCodeEnum)
            {
                SendAccountCreate(); 
            }
        }

        void OnAccountCreate(S2C_Account_Create packet)
        {
            if (null == packet)
            {
                return; 
            }

            if (ErrorCode.Success == packet.ErrorCodeEnum)
            {
                SendAccountLogin();
            }
            else
            {
                Debug.LogError(string.Format("[UIDialog_Intro_Login] Account Create Failed {0} \n", packet.ErrorCodeEnum)); 
            }
        }

        void OnAccountLogin(S2C_Account_Login packet)
        {
            if (null == packet)
            {
                return; 
            }

            if (ErrorCode.Success == packet.ErrorCodeEnum)
            {
				Debug.Log("GCM\n");
                // The GCM registration packet is sent from the Initialize callback, while the
                // intro screen is notified right away without waiting for it.
                GcmManager.Initialize(() =>
                {
                    Send_GCMRegistration();
                });
                _IntroScreen.OnLoginComplete();
            }
            else
            {
                Debug.LogError(string.Format("[UIDialog_Intro_Login] OnAccountLogin Failed {0} \n", packet.ErrorCodeEnum)); 
            }
        }

        void Send_GCMRegistration()
        {
            C2S_GCMRegistration packet = new C2S_GCMRegistration();
            // If GCM is not registered, the packet is still sent with RegistrationID left at its
            // default.
            if (GCM.IsRegistered())
            {
                packet.RegistrationID = GCM.GetRegistrationId();
            }
            NetManager.Instance.SendToAuth(packet);
        }

        void SendAccountInfo()
        {
            if (GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_Login] SendAccountInfo \n")); 
            }
            C2S_Account_Info accountInfo = new C2S_Account_Info();
            // Unlike the create and login senders, this one checks NetManager.Instance for null
            // and sends nothing when it is missing.
            if (null != NetManager.Instance)
            {
                NetManager.Instance.SendToAuth(accountInfo); 
            }
        }

        void SendAccountCreate()
        {
            if (GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_Login] SendAccountCreate \n")); 
            }
            C2S_Account_Create accountCreate = new C2S_Account_Create();
            NetManager.Instance.SendToAuth(accountCreate); 
        }

        void SendAccountLogin()
        {
            if (GameApplication.LogUI)
            {
                Debug.Log(string.Format("[UIDialog_Intro_Login] SendAccountLogin \n")); 
            }
            C2S_Account_Login accountLogin = new C2S_Account_Login();
            NetManager.Instance.SendToAuth(accountLogin); 
        }
        
        public override void UpdateUI()
        {
        }
        
        void SetVisibleLoginUI(bool visible)
        {
            _Button_Login.gameObject.SetActive(visible); 
        }

        public void OnButtonLogin()
        {
        }
    }
}
