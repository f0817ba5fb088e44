/*
 * Runs the intro scene as a chain of steps. On start it loads the intro string table and makes
 * sure GameApplication is initialized. Then it plays the loading BGM, registers a packet handler
 * and downloads a notice file. After the notice it sends a connect-session request. The patch
 * dialog opens once both the CI animation has finished and a successful session reply has arrived,
 * in whichever order they come. Callbacks from the dialogs then move on through patch, login,
 * server select and loading, to the start dialog or to the lobby. The lobby is loaded after a
 * common effect has been preloaded.
 */
namespace UI
{
	using ExcelData;
	using InGame;
	using NetCommon;
	using NetCommon.Client;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using UnityEngine;
	using UnityLibrary.AssetBundle;
	using Utility;

	public class UIScreen_Intro : UIScreenBase
	{
		[SerializeField]
		private UIRoot _Root;

		[SerializeField]
		private UISprite _BG;

		[SerializeField]
		private UILabel _Version;

		[SerializeField]
		private AudioSource _BGM_Loading;

		[SerializeField]
		private AudioSource _BGM_Movie;

		/// <summary>
		/// Static, so the table outlives this screen. OnStartUI loads it only while it is empty.
		/// </summary>
		public static CsvOneKeyDataContainer<Data_StringTable, PrimaryKey> Data_StringTable = new CsvOneKeyDataContainer<Data_StringTable, PrimaryKey>();

		private S2C_ConnectSession res_sessionConnect;

		private bool ciAnimationFinished;

		[SerializeField]
		private TextAsset _Text_IntroStringTable;

		/// <summary>
		/// Progress text for the current step, drawn by OnGUI only when cheats are enabled.
		/// </summary>
		private string testGUI = string.Empty;

		private void OnGUI()
		{
			if (!GameApplication.CheatEnable)
			{
				return;
			}

			GUILayout.Label(this.testGUI, new GUILayoutOption[0]);
		}

		private void Update()
		{
			if (!Input.GetKeyDown(KeyCode.Escape))
			{
				return;
			}

			// Escape asks the player to confirm quitting. Cancelling does nothing.
			UIScreen_SystemPopup.PopupExitApplicaion(delegate
			{
				GameApplication.Quit();
			}, delegate
			{
			});
		}

		protected override void OnDestroyUI()
		{
			base.OnDestroyUI();
			// Unregisters the handler so packets no longer reach a destroyed screen.
			NetReceiveCallback.RemoveReceiveCallback(new NetReceiveCallback.OnReceiveCallback(OnPacketReceive));
		}

		protected override void OnStartUI()
		{
			ContentsController.InitNetworkPopoup();

			if (Data_StringTable == null || Data_StringTable.Count() <= 0)
				Load_SingleKey<Data_StringTable>(ref Data_StringTable, _Text_IntroStringTable);

			CreateGameApplication(delegate
			{
				PlayBGM_Loading();
				UpdateVersion();
				Singleton<GameApplication>.Instance.SendLog_Screen("IntroScene");
				// The handler is removed before it is added, so a second initialization cannot
				// register it twice.
				NetReceiveCallback.RemoveReceiveCallback(new NetReceiveCallback.OnReceiveCallback(OnPacketReceive));
				NetReceiveCallback.AddReceiveCallback(new NetReceiveCallback.OnReceiveCallback(OnPacketReceive));
				StartCoroutine(SendNoticePopup());
			});

			// The CI dialog opens at once, without waiting for application initialization.
			ShowDlg<UIDialog_Intro_CI>("UIDialog_Intro_CI", true, null);
		}

		/// <summary>
		/// In every branch the completion callback is set before Initialize can run. When the
		/// application is already initialized, onComplete is called directly.
		/// </summary>
		private void CreateGameApplication(Action onComplete)
		{
			testGUI = "1 : create application";
			if (!Singleton<GameApplication>.IsExist())
			{
				GameApplication._OnInitializeComplete = delegate
				{
					onComplete();
				};
				// Creates the manager prefab from Resources and then initializes the singleton it
				// provides.
				UnityEngine.Object.Instantiate(Resources.Load("Manager/GameApplication") as GameObject);
				Singleton<GameApplication>.Instance.Initialize();
			}
			else
			{
				GameApplication._OnInitializeComplete = delegate
				{
					onComplete();
				};

				if (!Singleton<GameApplication>.Instance._initialize)
				{
					Singleton<GameApplication>.Instance.Initialize();
				}
				else
				{
					onComplete();
				}
			}
		}

		private IEnumerator SendNoticePopup()
		{
			testGUI = "2 : check notification";
			string url = GetNotificationURL();
			WWW www = new WWW(url);
			// Waits until the download finishes, successfully or not.
			yield return www;

			if (www.error != null)
			{
				// On a network error, retrying restarts this coroutine from the download, and the
				// other choice quits.
				UIScreen_SystemPopup.PopupNetworkError(delegate
				{
					StartCoroutine(SendNoticePopup());
				}, delegate
				{
					GameApplication.Quit();
				});
				yield break;
			}

			ShowNotification(www);
		}

		private void ShowNotification(WWW www)
		{
			string text = www.text;
			// An empty notice skips the popup and goes straight to session connect.
			if (string.IsNullOrEmpty(text))
			{
				Send_ConnectSession();
				return;
			}

			text = www.text.Replace("\r", string.Empty);
			string[] array = text.Split(new char[]
			{
				'\n'
			});

			string type = array[0];
			byte[] bytes = Encoding.UTF8.GetBytes(type);
			byte[] bytes2 = Encoding.Convert(Encoding.UTF8, Encoding.ASCII, bytes);
			// The type is the single character at index 1 of the first line after converting it to
			// ASCII. For example, a first line of "#1" gives "1".
			type = Encoding.ASCII.GetString(bytes2, 1, 1);

			UIScreen_SystemPopup.instance.ShowDialog_Ok(array[1], array[2], delegate
			{
				// Type "1" quits after OK. Any other type continues to session connect.
				if (type == "1")
				{
					Debug.LogError("서버점검 공지사항");
					GameApplication.Quit();
				}
				else
				{
					Send_ConnectSession();
				}
			});
		}

		private void Send_ConnectSession()
		{
			testGUI = "3 : session connect";
			C2S_ConnectSession c2S_ConnectSession = new C2S_ConnectSession();
			Singleton<NetManager>.Instance.SendToSession(c2S_ConnectSession);
		}

		/// <summary>
		/// Reacts only to ConnectSession replies. Session_CheckingServer is only logged. Success
		/// opens the patch dialog if the CI animation has already finished. Otherwise
		/// OnCIAnimationFinished opens it later.
		/// </summary>
		private void OnPacketReceive(PacketBase packet)
		{
			if (packet.packetType != PacketType.ConnectSession)
			{
				return;
			}

			this.res_sessionConnect = (packet as S2C_ConnectSession);
			if (this.res_sessionConnect == null)
			{
				return;
			}

			if (this.res_sessionConnect.ErrorCodeEnum == ErrorCode.Session_CheckingServer)
			{
				Debug.Log("공지사항 확인후 종료 처리");
			}

			if (this.ciAnimationFinished && this.res_sessionConnect.ErrorCodeEnum == ErrorCode.Success)
			{
				ShowDlg<UIDialog_Intro_Patch>("UIDialog_Intro_Patch", true);
			}
		}

		public void OnCIAnimationFinished()
		{
			testGUI = "4 : patch start";
			this.ciAnimationFinished = true;

			// Patching starts only after a session reply with ErrorCode.Success has been received.
			if (this.ciAnimationFinished && this.res_sessionConnect != null &&
				this.res_sessionConnect.ErrorCodeEnum == ErrorCode.Success)
			{
				ShowDlg<UIDialog_Intro_Patch>("UIDialog_Intro_Patch", true);
			}
		}

		public void OnPatchDownloadCompleted()
		{
			UpdateVersion();
			testGUI = "5 : patch complete login start";
			ShowDlg<UIDialog_Intro_Login>("UIDialog_Intro_Login", true);
		}

		public void OnLoginComplete()
		{
			testGUI = "6 : login complete";
			Singleton<GameApplication>.Instance.SendLog_LoginEvent();
			ShowDlg<UIDialog_Intro_ServerSelect>("UIDialog_Intro_ServerSelect", true);
		}

		public void OnServerSelectComplete()
		{
			testGUI = "7 : loading start";
			ShowDlg<UIDialog_Intro_Loading>("UIDialog_Intro_Loading", true);
		}

		public void OnLoadingComplete()
		{
			testGUI = "8 : loading complete";
			// A negative tutorial step shows the start dialog first. Any other value goes straight
			// to the lobby.
			if (NetDataContainer.UserInfo.TutorialStep < 0)
			{
				ShowDlg<UIDialog_Intro_Start>("UIDialog_Intro_Start", true);
			}
			else
			{
				GoToLobby();
			}
		}

		public void OnStartButtonPresed()
		{
			GoToLobby();
		}

		private void GoToLobby()
		{
			PreloadCommonEffect();
		}

		private void PreloadCommonEffect()
		{
			// If the hero-enter effect row is missing, the method returns and the scene does not
			// change.
			Data_EffectSkill effect = DataManager.Data_SkillEffect.Find(Singleton<GameConstData>.Instance.InGameEffectList.Effec_HeroEnter);
			if (effect == null)
			{
				return;
			}

			// The scene changes to the lobby only inside the load callback, after the effect has
			// been instantiated.
			AssetBundleManager.LoadObject(effect.PrefabPath, delegate (UnityEngine.Object obj)
			{
				GameObject gameObject = obj as GameObject;
				UnityEngine.Object.Instantiate<GameObject>(gameObject);
				Singleton<GameApplication>.Instance.SendLog_Screen("LobbyScene");
				GameApplication.ChangeScene(GameApplication.Scene.Lobby);
			});
		}

		public void SetVisibleBG(bool v)
		{
			_BG.gameObject.SetActive(v);
		}

		private string GetNotificationURL()
		{
			HttpConnectServerInfo serverInfo = Singleton<NetManager>.Instance.GetServerInfo(ServerType.Session);
			// Starts as Service. CS keeps Service, QA selects QA, Develope selects Development,
			// and any other type stays Service.
			AssetBundleManager.AssetURLInfo.Mode assetBundleMode = AssetBundleManager.AssetURLInfo.Mode.Service;
			if (serverInfo.serviceType == ServiceType.CS)
			{
				assetBundleMode = AssetBundleManager.AssetURLInfo.Mode.Service;
			}
			else if (serverInfo.serviceType == ServiceType.QA)
			{
				assetBundleMode = AssetBundleManager.AssetURLInfo.Mode.QA;
			}
			else if (serverInfo.serviceType == ServiceType.Develope)
			{
				assetBundleMode = AssetBundleManager.AssetURLInfo.Mode.Development;
			}

			AssetBundleManager.AssetURLInfo.Platform platform = AssetBundleManager.AssetURLInfo.Platform.Android;
			platform = AssetBundleManager.AssetURLInfo.Platform.Android;

			// The platform is always Android, so the result looks like
			// "{base}/Service/Android/notification.txt".
			return string.Format("{0}/{1}/{2}/notification.txt", Singleton<GameApplication>.Instance.AssetBundleBaseURL, assetBundleMode, platform);
		}

		public void UpdateVersion()
		{
			// The major number is fixed at 1 and a negative build number shows as 0. For example,
			// minor 4 with build -1 gives "ver. 1.4.0".
			_Version.text = string.Format("ver. {0}.{1}.{2}", 1, Singleton<GameApplication>.Instance._MinverVersion, LocalSave.UserInfoData.BuildVersion < 0 ? 0 : LocalSave.UserInfoData.BuildVersion);
		}

		/// <summary>
		/// An empty id or an unknown id gives an empty string. Otherwise the text comes from the
		/// kr, jp or us column chosen by the country code, and any other code falls back to us.
		/// </summary>
		public static string GetString(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				return string.Empty;
			}

			var data = Data_StringTable.Find(id);
			if (data == null)
			{
				return string.Empty;
			}

			if (DataManager.contryCode == DataManager.LanguageCode.kr)
			{
				return data.kr;
			}
			else if (DataManager.contryCode == DataManager.LanguageCode.jp)
			{
				return data.jp;
			}
			else if (DataManager.contryCode == DataManager.LanguageCode.us)
			{
				return data.us;
			}
			return data.us;
		}

		private void Load_SingleKey<T>(ref CsvOneKeyDataContainer<T, PrimaryKey> container, TextAsset dataText) where T : DataBase, new()
		{
			Debug.Log(string.Format("\t\t- Load {0} \n", typeof(T).Name));
			// Replaces the container with a new one parsed from the TextAsset's bytes.
			container = new CsvOneKeyDataContainer<T, PrimaryKey>(dataText.bytes, true);

			if (container == null)
			{
				Debug.LogError(string.Format("Load {0} Failed \n", typeof(T).Name));
			}
		}

		public void PlayBGM_Loading()
		{
			// Both methods switch only when the BGM option is on, starting one source and stopping
			// the other.
			if (LocalSave.OptionData.BGM)
			{
				_BGM_Loading.Play();
				_BGM_Movie.Stop();
			}
		}

		public void PlayBGM_Movie()
		{
			if (LocalSave.OptionData.BGM)
			{
				_BGM_Loading.Stop();
				_BGM_Movie.Play();
			}
		}
	}
}
