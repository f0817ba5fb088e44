/*
 * Drives the intro's asset bundle patch step. OnStartUI picks a bundle URL mode from the session
 * server's service type and creates the asset bundle manager for the server version. If the
 * locally saved build version differs from the server's, a popup's OK starts AssetBundlePatcher;
 * otherwise patching counts as done. Patcher callbacks track bytes to show an overall percent, and
 * on a first run an intro cutscene tutorial plays alongside. Each of onAllDownloadComplete and
 * OnStepComplete notifies the intro screen only if the other's flag is already set, so the notice
 * waits for both the download and the cutscene.
 */
using UnityEngine;
using NetCommon.Client;
using NetCommon;
using System;
using UI;
using UnityLibrary.AssetBundle;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Intro/UIDialog_Intro_Patch")]
    public class UIDialog_Intro_Patch : UIDialogBase
    {
        [SerializeField]
        UILabel _Label_Message;

        [SerializeField]
        UIProgressBar _Progress_Rate;

        UIScreen_Intro _IntroScreen;
		UIWidget_TutorialStep _TutorialStep;
        bool _PatchComplete;

        string IDS_Version_Checking = "Coops Village에 무슨일이 일어났는지 확인중..";
        string IDS_Version_Downloaing = "Coops Village에 이것 저것 만들어 넣는중..";
        string IDS_Version_Apply = "Coops Village 잘 만들어졌는지 확인중..";
		
		/// <summary>
		/// Starts true, so without the cutscene the download alone decides when the screen is
		/// notified; onDownloadStart sets it false when the cutscene plays.
		/// </summary>
		bool _IntroMovieComplete = true;

        // 다운로드 정보 Cache
        BundleDownloadInfo[] _infoList;
        /// <summary>
        /// _curCount counts finished bundles, _currentByte sums the sizes of finished bundles, and
        /// _totalByte sums the sizes of all bundles in the patch, for the percent shown in
        /// onDownloading.
        /// </summary>
        int _curCount;
        long _totalByte;
        long _currentByte;    

        protected override void OnStartUI() 
        {
            _IntroScreen = Parent as UIScreen_Intro; 
            if (null == _IntroScreen)
            {
                Debug.LogError("UIDialog_Intro_Patch is not intro screen child"); 
            }

            // 다운로드할 어셋번들이 있는지 체크하고, 없으면 바로 OnAllDownloadComplete 호출됨
            S2C_ConnectSession sessionInfo = NetDataContainer.GetData<S2C_ConnectSession>(PacketType.ConnectSession);
			
			string strVersion = string.Format("{0}.{1}.{2}", sessionInfo.MajorVersion, sessionInfo.MinorVersion, sessionInfo.BuildVersion);
			
			HttpConnectServerInfo info2 = NetManager.Instance.GetServerInfo(ServerType.Session);                
                   
            AssetBundleManager.AssetURLInfo.Mode mode = AssetBundleManager.AssetURLInfo.Mode.Service;
            // mode starts at Service, so a service type other than CS, QA or Develope also uses
            // Service.
            if (info2.serviceType == ServiceType.CS)
            {
                mode = AssetBundleManager.AssetURLInfo.Mode.Service;
            }
            else if (info2.serviceType == ServiceType.QA)
            {
                mode = AssetBundleManager.AssetURLInfo.Mode.QA;
            }
            else if (info2.serviceType == ServiceType.Develope       )
            {
                 mode = AssetBundleManager.AssetURLInfo.Mode.Development; 
            }               
            
            AssetBundleManager.AssetURLInfo.Platform platform = AssetBundleManager.AssetURLInfo.Platform.Android;        
            platform = AssetBundleManager.AssetURLInfo.Platform.Android;

            Debug.Log("어셋번들 매니저 생성 ver= "+strVersion);
            GameApplication.Instance.CreateAssetBundle(strVersion, mode, platform, ()=>
            {
                // A saved build version equal to the server's skips downloading and goes straight
                // to onAllDownloadComplete; any difference, higher or lower, goes through the
                // popup and StartPatch.
                int Version = LocalSave.UserInfoData.BuildVersion;
                if(sessionInfo.BuildVersion != Version)
                {
                    ShowWifiCheckPopup();
                }
                else
                {
                    onAllDownloadComplete();
                }
            });
        }

        void ShowWifiCheckPopup()
        {
            string strTitle = UIScreen_Intro.GetString("IDS_NOTIMESSAGE_03");
            string strMsg = UIScreen_Intro.GetString("IDS_NOTIMESSAGE_06");
            UIScreen_SystemPopup.instance.ShowDialog_Ok(strTitle, strMsg, () => 
            {
                OnWifiCheckPopupComplete();
            });
        }

        void OnWifiCheckPopupComplete()
        {
            StartPatch();
        }

		/// <summary>
		/// Marks the cutscene as done and notifies the screen if the patch has already finished;
		/// otherwise onAllDownloadComplete does so later.
		/// </summary>
		public void OnStepComplete(UIWidget_TutorialStep step)
		{
			_IntroMovieComplete = true;
			if(_PatchComplete)
				_IntroScreen.OnPatchDownloadCompleted();

            if (null != _IntroScreen)
            {
                _IntroScreen.SetVisibleBG(true); 
            }
		}
		
        void StartPatch()
        {
            // The patcher is created and initialized once and then reused when
            // onErrorVersionInfoDown retries.
            if (!AssetBundlePatcher.IsExist())
            {
                AssetBundlePatcher.CreateInstance();
                AssetBundlePatcher.Instance.Initialize();
            }

            // Reparenting the patcher under this dialog means that destroying the dialog's object
            // also destroys the patcher's.
            AssetBundlePatcher.Instance.transform.parent = transform;
            AssetBundlePatcher.Instance.StartPatch(
                onErrorVersionInfoDown,
                onDownloadStart,
                onDownloading,
                onDownloadingError,
                onDownloadComplete,
                onAllDownloadComplete
            );
        }

        void onErrorVersionInfoDown(string msg)
        {
            // Retry runs StartPatch again on the same instance, and quit closes the application.
            UIScreen_SystemPopup.PopupNetworkError(() =>
            {
                StartPatch();
            },
            ()=>
            {
                GameApplication.Quit();
            });

            _Label_Message.text = string.Format("{0}", IDS_Version_Checking);
        }

        void onDownloadStart(BundleDownloadInfo[] infoList)
        {
            _curCount = 0;
            _infoList = infoList;
            _Label_Message.text = string.Format("{0}", IDS_Version_Checking);

            _currentByte = 0; 
            
            // 총 다운로드 사이즈 구하기
            _totalByte = 0;                        
            // Sums FileSize over every bundle to download; for example, bundles of 300 and 700
            // bytes give _totalByte 1000.
            for(int i=0; i < infoList.Length; ++i)
            {
                _totalByte += infoList[i].GetBundleInfo().FileSize;
            }

			// An IntroView value of 0, which includes never set, plays the cutscene. The value is
			// set to 1 and saved right away, so later runs skip the cutscene even if this run does
			// not finish.
			int index = UnityEngine.PlayerPrefs.GetInt("IntroView", 0);
			if(index == 0)
			{
				//컷씬 플레이
		        if (null != _IntroScreen)
		        {
		            _IntroScreen.SetVisibleBG(false); 
		        }

				_IntroMovieComplete = false;//나래이션 완료까지 끝내기
				
				//Tutorial Step
				_TutorialStep = GetComponentsInChildren<UIWidget_TutorialStep>(true)[0];
				_TutorialStep.gameObject.SetActive(true);
				_TutorialStep.Init(this, Contents_Tutorial.TutorialStep.Step_1_LevelUpGuide);

                UnityEngine.PlayerPrefs.SetInt("IntroView", 1);
                UnityEngine.PlayerPrefs.Save();

				_IntroScreen.PlayBGM_Movie();
			}
        }

        void onDownloading(BundleDownloadInfo info, float rate)
        {        
            // The overall percent counts finished bundles in full plus the current bundle's share,
            // while the bar shows the current bundle's own rate. For example, with _totalByte
            // 1000, _currentByte 300 and a 700-byte bundle at rate 0.5, (300 + 350) / 1000 shows
            // 65.0%.
            float currentDownByte = info.GetBundleInfo().FileSize * rate; 
            
            float totalRate = (_currentByte + currentDownByte) / (float) _totalByte; 

            _Label_Message.text = string.Format("{0}\\n({1}%)", IDS_Version_Downloaing, (totalRate * 100).ToString("F1"));
            _Progress_Rate.value = rate;
        }

        void onDownloadingError(BundleDownloadInfo info, string error, System.Action onRetry)
        {
            UIScreen_SystemPopup.PopupNetworkError(() =>
            {
				// When no retry action is supplied, the retry choice quits like the other one.
				if(onRetry != null)
                onRetry();
				else
					GameApplication.Quit();			
            },
            ()=>
            {
                GameApplication.Quit();
            });
        }

        void onDownloadComplete(BundleDownloadInfo info)
        {        
            // Adds the finished bundle's full size, so the next bundle's progress is counted on
            // top of it.
            _currentByte += info.GetBundleInfo().FileSize;
            _curCount++;
        }

        void onAllDownloadComplete()
        {
            _Label_Message.text = string.Format("{0}", IDS_Version_Apply);
            _PatchComplete = true;

            // 다운로드 필수에셋 완료후 버전 저장
            S2C_ConnectSession sessionInfo = NetDataContainer.GetData<S2C_ConnectSession>(PacketType.ConnectSession);
            // The server build version is saved only after all downloads finish, so an interrupted
            // patch keeps the old version and the next start patches again.
            LocalSave.UserInfoData.BuildVersion = sessionInfo.BuildVersion;
            LocalSave.Save();

            CreateDataManager(() => 
            {
                if (_IntroMovieComplete)
                {   
                    _IntroScreen.OnPatchDownloadCompleted();        
                }
            });     
        }

        void CreateDataManager(System.Action onComplete)
        {
            HttpConnectServerInfo info = NetManager.Instance.GetServerInfo(ServerType.Session);
            // Only with the FAKE sender type is the ExcelData DataManager created before
            // continuing; other sender types continue at once.
            if (SenderType.FAKE == info.senderType)
            {
                ExcelData.DataManager.Create(()=>
                    {
                        onComplete();
                    }
                );
            }
            else
            {        
                onComplete();
            }
        }
    }
}
