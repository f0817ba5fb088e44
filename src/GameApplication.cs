/*
 * Sets up and owns the game's app-wide services from one persistent root object. It applies the
 * switches set in the editor, creates the analytics, social and purchase plugins, and parents each
 * manager it loads under itself so they survive scene loads. At startup Initialize runs once and
 * then loads local save data and the network and game managers from Resources. A later call to
 * LoadManagerFromAssetBundle loads the data, audio, effect and constant managers one after another
 * while reporting progress. The analytics object made in InitPlugins is shared by the SendLog and
 * SetGAUserID methods, which do nothing until it exists.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExcelData;
using CharacterTool;
using InGame;
using Utility;
using NetCommon.Client;
using UnityLibrary.AssetBundle;
using UnityLibrary.InAppBilling;
using UnityLibrary.Log;


public class GameApplication : Utility.Singleton<GameApplication>
{
	public enum Scene
	{
		Intro,
		Lobby,
	}

	// static
	public static bool	CheatEnable = false;
	/// <summary>
	/// These are static copies of the inspector log switches, filled once in Initialize so other
	/// code can read them without the instance.
	/// </summary>
	public static bool	LogUI;
	public static bool	LogNetwork;
	public static bool	LogAssetBundle;
	public static bool	LogRPGMessage;
	/// <summary>
	/// This is invoked at the end of LoadManagerFromResources, which finishes within its
	/// StartCoroutine call, so it must be assigned before Initialize runs.
	/// </summary>
	public static Action _OnInitializeComplete;

	// for Editor
	[SerializeField]	public int _MinverVersion;
	[SerializeField]	string	_assetBundleBaseURL = "https://assets.example/bundles/";
	[SerializeField]	private bool showCheatWindow = false;
	[SerializeField]	private bool showProfileWindow = false;
	[SerializeField]	private bool showLogWindow = false;
						/// <summary>
						/// SetVisibleCheat reads this field directly, so turning it off stops the
						/// cheat window from ever being added.
						/// </summary>
						public bool _CheatEnable = true;
						public bool LogEnable	= true;
	[SerializeField]	public bool _LogUI;
	[SerializeField]	public bool _LogNetwork;
	[SerializeField]	public bool _LogAssetBundle;
	[SerializeField]	public bool _LogRPGMessage;
						/// <summary>
						/// This guards Initialize. It is set before any setup step, so a repeated
						/// call from OnInstanceStarted or elsewhere returns at once.
						/// </summary>
						[HideInInspector]	public bool _initialize = false;


	// getter
	public string AssetBundleBaseURL { get { return _assetBundleBaseURL;} }

	// private
	private GoogleAnalyticsV4 ga;
	/// <summary>
	/// OnApplicationQuit sets this; it is static so it stays readable while objects are being torn
	/// down.
	/// </summary>
	public static bool isApplicationQuit = false;

	/////////////////////////////////////////////////////////////////////////////
	//
	//	Life Cycle
	//
	/////////////////////////////////////////////////////////////////////////////
	protected override void OnInstanceCreated()
	{
		Debug.Log( "Create GameApplication");
	}

	protected override void OnInstanceStarted()
	{
		if( _initialize == false)
			Initialize();
	}
	public void Initialize()
	{
		if( _initialize == true)
			return;
		

		// Keeps the screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		_initialize = true;
		AddSystemDianosticDebugListeners();
		// Makes this object, and every manager later parented under it, persist across scene
		// loads.
		DontDestroyOnLoad( gameObject);

		// These run before the static CheatEnable is copied, but SetVisibleCheat reads the
		// instance field _CheatEnable, so the order does not change the result.
		SetVisibleSystemInfo( showProfileWindow);
		SetVisibleLogWindow( showLogWindow);
		SetVisibleCheat( showCheatWindow);

		CheatEnable = _CheatEnable;
		// Log 설정
		if( LogEnable == false)
		{
			LogUI = false;
			LogNetwork = false;
			LogAssetBundle = false;
			LogRPGMessage = false;
		} else {
			LogUI = _LogUI;
			LogNetwork = _LogNetwork;
			LogAssetBundle = _LogAssetBundle;
			LogRPGMessage = _LogRPGMessage;
		}

		InitPlugins();

		// LoadManagerFromResources has no yield before its end, so its whole body, including the
		// completion callback, runs inside this call.
		StartCoroutine( LoadManagerFromResources());

	}
	static public void Quit()
	{

		// Notifications are sent and the logout hit is dispatched before Application.Quit. The
		// instance check lets Quit run even when no GameApplication exists.
		LocalPushAlarmManager.SendAllNotification();

		if( null != GameApplication.instance)
			GameApplication.instance.SendLog_LogoutEvent();

		Debug.LogError( "게임종료" );
		Application.Quit();

	}


	/////////////////////////////////////////////////////////////////////////////
	//
	//	Plugins
	//
	/////////////////////////////////////////////////////////////////////////////
	void InitPlugins()
	{

		Debug.Log("=====================================\n Init Plugins \n=====================================\n");
		Debug.Log( "Facebook\n");
		// 페이스북
		GameObject obj = new GameObject("FBManager");
		obj.AddComponent<FBManager>();
		obj.transform.parent = transform;
		// 구글 플레이
		Debug.Log( "Gpg\n");

		// Log
		Debug.Log( "GoogleAnalytics\n");
		GameObject objGA = new GameObject( "GoogleAnalyticsV4");
		objGA.transform.parent = transform;
		ga = objGA.AddComponent<GoogleAnalyticsV4>();
		ga.androidTrackingCode = "UA-XXXXXXXX-X";
		ga.productName = "더쿱스(The Coops)";
		ga.bundleIdentifier = "com.example.coops";
		ga.bundleVersion = "1";
		ga.InitializeTracker();

		// 결제 초기화
		Debug.Log( "AbstractPurchaseController\n");
		// Purchase setup reports success or failure only to the log; nothing else waits on it.
		AbstractPurchaseController.Instance.Init(
				() =>
		{
			Debug.Log("결제 매니저 초기화 성공");
		},
				(string errorMsg) =>
		{
			Debug.LogError(string.Format("결제 매니저 초기화 실패 = {0}", errorMsg));
		});

		Debug.Log("=====================================\n End Init Plugins\n=====================================\n");
	}

	public void SendLog_LoginEvent()
	{
		if(null == ga)
			return;
		// Every analytics call dispatches its hits at once rather than waiting for batching.
		ga.StartSession();
		ga.DispatchHits();
	}
	public void SendLog_LogoutEvent()
	{
		if( null == ga)
			return;
		ga.StopSession();
		ga.DispatchHits();
	}
	public void SetGAUserID( string id )
	{
		if( null == ga)
			return;
		ga.SetUserIDOverride( id);
		ga.DispatchHits();
	}


	public void SendLog_UIEvent(string eventAciton, string eventLabel, long value )
	{
		if(null == ga)
			return;
		ga.LogEvent( "UI", eventAciton, eventLabel, value);
		ga.DispatchHits();
	}

	public void SendLog_Screen(string eventAciton)
	{
		if(null == ga)
			return;
		ga.LogScreen( eventAciton);
		ga.DispatchHits();
	}

	// Unity Debug를 System Debug로 전환
	private void AddSystemDianosticDebugListeners()
	{
		Debug.Log("AddSystemDianosticDebugListeners");
		// After this, any System.Diagnostics.Trace output appears in the Unity console as an
		// error.
		System.Diagnostics.Trace.Listeners.Add(new UnityDebugTraceListener());
	}
	
	/////////////////////////////////////////////////////////////////////////////
	//
	//	Internal Functions
	//
	/////////////////////////////////////////////////////////////////////////////
	void OnApplicationQuit()
	{
		isApplicationQuit = true;
	}
	// UnityDebug를 System.Debug로 전환하는 클래스
	private class UnityDebugTraceListener : System.Diagnostics.TraceListener
	{
		public override void WriteLine(string message)
		{
			// Both overrides log as errors, so trace text is never filtered out as an ordinary
			// log.
			Debug.LogError( message);
		}
		
		public override void Write(string message)
		{
			Debug.LogError( message);
		}
	}
	/////////////////////////////////////////////////////////////////////////////
	//
	//	Load From Local Resources
	//
	/////////////////////////////////////////////////////////////////////////////
	IEnumerator LoadManagerFromResources()
	{
		Debug.Log( "=====================================\n");
		Debug.Log( " Start GameApplication Load Manager\n");
		Debug.Log( "=====================================\n");

		Debug.Log( " - 1. Local Save \n" );
		LocalSave.Load();

		Debug.Log( " - 2. Network Manager \n");
		if( false == NetManager.IsExist())
		{
				// A manager is created from its Resources prefab only when no instance exists. It
				// is then reparented here so it stays alive with this object.
				Instantiate((Resources.Load("Manager/NetManager") as GameObject));
		}
		NetManager.Instance.transform.parent = transform;
		
		Debug.Log( " - 3. Game Manager \n");
		if( false == GameManager.IsExist())
		{
			Instantiate((Resources.Load("Manager/GameManager") as GameObject));
		}
		GameManager.Instance.transform.parent = transform;

		Debug.Log( "=====================================\n");
		Debug.Log( " End GameApplication Load Manager\n");
		Debug.Log( "=====================================\n");

		if (_OnInitializeComplete != null)
		{
			_OnInitializeComplete();
		}

		yield break;
	}

	/////////////////////////////////////////////////////////////////////////////
	//
	//	Load From AssetBundle
	//
	/////////////////////////////////////////////////////////////////////////////

	public void LoadManagerFromAssetBundle( System.Action onComplete, System.Action<int, int> onLoadComplete)
	{
		StartCoroutine( loadManagerFromAssetBundle( onComplete, onLoadComplete));
	}
	/// <summary>
	/// Progress counters shared with the DataManager callbacks. max starts at the four loading
	/// stages, and because these are fields, their values carry over if the load is started again.
	/// </summary>
	int cur = 0;
	int max = 4;
	IEnumerator loadManagerFromAssetBundle( System.Action onComplete, System.Action<int, int> onLoadComplete)
	{
		Debug.Log("=====================================\n"+
				  " GameApplication LoadManagerFromAssetBundle\n"+
				  "=====================================\n");
		// Worked progress: the first report is (0, 4). If DataManager then announces 10 items and
		// reports each one, max becomes 14 and the calls run (1, 14) to (10, 14). The end of each
		// of the four stages then reports (11, 14) through (14, 14).
		onLoadComplete( cur++, max);
		// 1. Data Manager
		Debug.Log("     - 1 Load Data Manager \n");
		bool loadDataManager = false;
		DataManager.OnLoadingStartDelegate =  (dmax) => {
			max += dmax;
		};
		DataManager.OnLoadingDelegate = (dmax, dcur) => {
			onLoadComplete( cur++, max);
		};

		DataManager.Create( () => {
			loadDataManager = true;

		});

		// Each stage polls its flag once per frame until its Create callback fires, so the stages
		// run strictly one after another.
		while( loadDataManager == false)
			yield return 0;

		DataManager.Instance.transform.parent = transform;
		onLoadComplete( cur++, max);


		// 2. Audio Controller
		Debug.Log("     - 2 Load Audio Controller \n");
		bool loadAudio = false;
		AudioController.Create( () => {
			loadAudio = true;
			AudioController.Instance.transform.parent = transform;
		});

		while( loadAudio == false)
			yield return 0;

		// BGM volume comes from the saved option data that LoadManagerFromResources loaded: 1 when
		// the option is on and 0 when it is off. If there is no BGM category, this step is
		// skipped.
		AudioCategory bgm = AudioController.Instance._GetCategory( "BGM");
		if( bgm != null)
		{
			bgm.Volume = LocalSave.OptionData.BGM ? 1f : 0f;
		}
		onLoadComplete( cur++, max);


		// 3. CharacterTool Data Manager
		Debug.Log("     - 3 Load CharacterTool Data \n");
		bool loadCharacterTool = false;
		EffectDataManager.Create( () => {
			loadCharacterTool = true;
		});

		while( loadCharacterTool == false)
			yield return 0;
		EffectDataManager.Instance.transform.parent = transform;
		onLoadComplete( cur++, max);

		// 4. Battle Const Data
		Debug.Log("     - 4 Load Battle Const Data \n");
		bool load = false;
		GameConstData.Create( () => {
			load = true;
		});
		
		while( load == false)
			yield return 0;
		GameConstData.Instance.transform.parent = transform;
		onLoadComplete( cur++, max);


		Debug.Log("=====================================\n"+
				  " End GameApplication LoadManagerFromAssetBundler\n"+
				  "=====================================\n");

		// onComplete and onLoadComplete are both called without null checks, so callers must pass
		// both.
		onComplete();
	}
	
	/////////////////////////////////////////////////////////////////////////////
	//
	//	Create AssetBundle
	//
	/////////////////////////////////////////////////////////////////////////////
	public void CreateAssetBundle( string version, AssetBundleManager.AssetURLInfo.Mode mode, AssetBundleManager.AssetURLInfo.Platform platform, System.Action onComplete)
	{
		// The bundle manager is created on first use only; later calls reuse it and re-initialize
		// it with the new URL info.
		if( SingletonNew<AssetBundleManager>.IsExist() == false)
			SingletonNew<AssetBundleManager>.CreateInstance();
		SingletonNew<AssetBundleManager>.Instance.transform.parent = transform;

		AssetBundleManager.AssetURLInfo urlInfo = new AssetBundleManager.AssetURLInfo();
		urlInfo.baseURL = _assetBundleBaseURL;

		urlInfo.patchVer = version;
		urlInfo.mode = mode;
		urlInfo.platform = platform;

		SingletonNew<AssetBundleManager>.Instance.Initialize( urlInfo);

		// onComplete runs right after Initialize returns, within this call.
		onComplete();
	}

	/////////////////////////////////////////////////////////////////////////////
	//
	//	Scene
	//
	/////////////////////////////////////////////////////////////////////////////
	static public void ChangeScene( GameApplication.Scene scene)
	{
		switch( scene)
		{
			case GameApplication.Scene.Intro:
			{
				// Going back to Intro first clears entities, the pattern and object pools, and RPG
				// objects; moving to the Lobby keeps them.
				if( null != GameApplication.Instance)
					GameApplication.Instance.ReleaseEntityAndPool();
				Application.LoadLevel("Scene_Intro");
			}break;
				
			case GameApplication.Scene.Lobby:
			{
				Application.LoadLevel("Scene_Lobby");
			}break;
		}
	}

	public void ReleaseEntityAndPool()
	{
		Entity.DestroyAll();
		PatternPositioner_PrefabList.RemovePatternPool();
		ObjectPoolCollection.ClearAllPool();
		InGame.GameManager.instance.RPGRemoveAll();
	}

	public void SetVisibleSystemInfo( bool show)
	{
		Utility.SystemInfoViwer viewer = gameObject.GetComponent<Utility.SystemInfoViwer>();
		// All three toggles follow this pattern: the component is added the first time it is
		// shown, and otherwise an existing one is enabled or disabled. Hiding a component that was
		// never added does nothing.
		if( show && null == viewer)
		{
			gameObject.AddComponent<Utility.SystemInfoViwer>();
		}
		else if( null != viewer)
		{
			viewer.enabled = show;
		}
	}

	public void SetVisibleCheat( bool show)
	{
		if( _CheatEnable == false)
			return;

		Utility.GameCheatViwer viewer = gameObject.GetComponent<Utility.GameCheatViwer>();
		if( show && null == viewer)
		{
			gameObject.AddComponent<Utility.GameCheatViwer>();
		}
		else if( null != viewer)
		{
			viewer.enabled = show;
		}
	}

	public void SetVisibleLogWindow( bool show)
	{
		LogWindow window = gameObject.GetComponent<LogWindow>();
		if( show && null == window)
		{
			gameObject.AddComponent<LogWindow>();
		}
		else if( null != window)
		{
			window.enabled = show;
		}
	}

}
