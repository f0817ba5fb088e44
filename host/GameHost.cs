// The start: plays the engine's part. Sets the persistent folder, registers the scenes, prefabs
// and bundles, loads Scene_Intro and pumps frames, printing the log and each step of the intro
// it passes; once the lobby is up it presses the buttons asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using ExcelData;
using NetCommon;
using UI;
using UnityEngine;
using Object = UnityEngine.Object;

public static class GameHost
{
	// The steps passed, in order, as printed.
	public static readonly List<string> Steps = new List<string>();
	public static Action<string> Output = Console.WriteLine;

	static int _frame;
	static int _introStep;
	static bool _accountCreated;
	static readonly HashSet<string> _seen = new HashSet<string>();

	public static bool LobbyReached
	{
		get { return Application.loadedLevelName == "Scene_Lobby" && UIScreen_Lobby.instance != null && UIScreen_Lobby.instance.gameObject.activeInHierarchy; }
	}

	// The first run's tutorial (UIPopupDialog_Tutorial) on show at one of its steps.
	public static bool TutorialShowing
	{
		get { return Object.FindObjectOfType<UIWidget_TutorialStep>() != null; }
	}

	public static bool TablesLoaded
	{
		get { return (bool)typeof(DataManager).GetField("isLoadingComplete", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
	}

	/// <summary>
	/// Sets up the engine's part and loads the first scene (no frame run yet).
	/// </summary>
	public static void Start(HostOptions options)
	{
		Prepare(options);
		NetReceiveCallback.RemoveReceiveCallback(OnPacket);
		NetReceiveCallback.AddReceiveCallback(OnPacket);
		Scenes.Register(options);
		Step("start: data " + options.DataDir + ", server " + (options.ServerURL ?? "FAKE (local)"));
		Application.LoadLevel("Scene_Intro");
	}

	// A fresh engine on the persistent folder, with the prefabs and bundles registered.
	public static void Prepare(HostOptions options)
	{
		if (options.AssetsDir == null)
			options.AssetsDir = FindAssets();
		Directory.CreateDirectory(options.DataDir);
		EngineHost.Reset();
		EngineHost.PersistentDataPath = options.DataDir;
		// As in a fresh process: random draws repeat (the tool's default decks), the game is not quitting.
		UnityEngine.Random.seed = 0;
		GameApplication.isApplicationQuit = false;
		Steps.Clear();
		_seen.Clear();
		_frame = 0;
		_introStep = 0;
		_accountCreated = false;
		Prefabs.Register(options);
	}

	/// <summary>
	/// Runs the intro to the lobby, then presses each handler; with options.Frames set, runs
	/// exactly that many frames. True when the lobby was reached.
	/// </summary>
	public static bool Run(HostOptions options)
	{
		Start(options);
		Queue<string> presses = new Queue<string>(options.Press);
		int limit = options.Frames > 0 ? options.Frames : options.MaxFrames;
		int settle = 0;
		List<string> shown = null;
		while (_frame < limit)
		{
			Frame();
			if (!LobbyReached || TutorialShowing)
				continue;
			// Each press waits for the lobby's replies to the one before (about a second).
			if (++settle < 30)
				continue;
			if (shown != null)
				Step("  now showing: " + string.Join(", ", Showing().Except(shown)));
			shown = null;
			if (presses.Count > 0)
			{
				string handler = presses.Dequeue();
				shown = Showing();
				Step("press " + handler + (Press(handler) ? string.Empty : ": no active handler"));
				settle = 0;
			}
			else if (options.Frames == 0)
				break;
		}
		Step(LobbyReached ? "lobby up at frame " + _frame : "lobby not reached after " + _frame + " frames");
		NetReceiveCallback.RemoveReceiveCallback(OnPacket);
		return LobbyReached;
	}

	public static void Frame()
	{
		EngineHost.Step();
		_frame++;
		WatchIntro();
	}

	// The screens and dialogs on show.
	static List<string> Showing()
	{
		return Object.FindObjectsOfType<UIBase>().Where(ui => ui is UIScreenBase || ui is UIDialogBase).Select(ui => ui.ID).Distinct().ToList();
	}

	/// <summary>
	/// Presses a UI button by its handler: the first active component that has a method of that
	/// name gets it, as NGUI's button would send it (an exception in it is logged, as the engine
	/// logs it). "Type.Handler#N" presses the Nth active component of that type, as a row further
	/// down a list.
	/// </summary>
	public static bool Press(string handler)
	{
		string[] nth = handler.Split('#');
		string[] name = nth[0].Split('.');
		int skip = nth.Length > 1 ? int.Parse(nth[1]) - 1 : 0;
		foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (!mb.isActiveAndEnabled || name.Length > 1 && mb.GetType().Name != name[0])
				continue;
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name[name.Length - 1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null)
					continue;
				if (skip-- > 0)
					break;
				try
				{
					m.Invoke(mb, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				return true;
			}
		}
		return false;
	}

	// The host's run ends as the player quits: OnApplicationQuit sent, PlayerPrefs written.
	public static void Quit()
	{
		Step("quit");
		EngineHost.Quit();
	}

	public static void Step(string text)
	{
		Steps.Add(text);
		Output(string.Format("[host] {0,5} {1}", _frame, text));
	}

	static void Once(string key, bool passed, string text)
	{
		if (passed && _seen.Add(key))
			Step(text);
	}

	// The intro's own progress mark (UIScreen_Intro.testGUI "N : ...") and what the player
	// would see; the host taps OK on a notice and Start on the start dialog, as a player would.
	static void WatchIntro()
	{
		UIScreen_Intro intro = Object.FindObjectOfType<UIScreen_Intro>();
		if (intro != null)
		{
			string mark = (string)typeof(UIScreen_Intro).GetField("testGUI", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(intro);
			int n;
			if (!string.IsNullOrEmpty(mark) && int.TryParse(mark.Split(' ')[0], out n) && n > _introStep)
				_introStep = n;
		}
		Once("ci", Active<UIDialog_Intro_CI>(), "CI logo");
		Once("notice", _introStep >= 3, "notice read");
		Once("patch", Active<UIDialog_Intro_Patch>(), "patch: version check");
		Once("patched", _introStep >= 5, "patch: bundles up to date");
		Once("signin", Active<UIDialog_Intro_Login>() && GPGManager.Instance.Authenticated, "sign-in (Google Play Games)");
		Once("server", Active<UIDialog_Intro_ServerSelect>(), "server select");
		Once("loading", Active<UIDialog_Intro_Loading>(), "loading: tables, audio, effects, const data");
		Once("tables", TablesLoaded, "data tables loaded");
		Once("start", Active<UIDialog_Intro_Start>(), "start dialog");
		Once("lobby", LobbyReached, "lobby (" + Application.loadedLevelName + ")");

		// A frame after the dialog shows (its Start has run), as a player's tap would come.
		if (Active<UIDialog_Intro_Start>() && !_seen.Add("start up") && _seen.Add("press start"))
			Step("press OnButton_Start: " + Press("OnButton_Start"));
		if (TutorialShowing)
			PressTutorial(_frame % 5 == 0);
		Once("tutorial done", _seen.Contains("tutorial " + Contents_Tutorial.TutorialStep.Step_15_EnterBattle5 + " Camp") && !TutorialShowing, "tutorial finished");
		UIPopupDialog_System popup = Object.FindObjectOfType<UIPopupDialog_System>();
		if (popup != null && !LobbyReached && _seen.Add("popup " + _frame / 30))
		{
			UILabel title = (UILabel)typeof(UIPopupDialog_System).GetField("_Label_Title", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup);
			UILabel message = (UILabel)typeof(UIPopupDialog_System).GetField("_Label_Message", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup);
			Step(string.Format("popup \"{0}: {1}\" answered OK: {2}", title.text, message.text, Press("OnButton_OK")));
		}
	}

	// The player's part in the tutorial, each contents printed as it shows and a press every few
	// frames: the nickname typed and sent, the two heal buttons of the heal step, and every other
	// step passed with OnButton_Process; a contents waiting on a reply (a battle's too) is left to it.
	static void PressTutorial(bool press)
	{
		UIWidget_TutorialStep step = Object.FindObjectsOfType<UIWidget_TutorialStep>().FirstOrDefault(s => s.isActiveAndEnabled);
		UIWidget_TutorialStepContents contents = step == null ? null : step.GetComponentsInChildren<UIWidget_TutorialStepContents>().FirstOrDefault();
		if (contents == null)
			return;
		if (_seen.Add("tutorial " + step._ThisStep + " " + contents.name))
		{
			Step("tutorial " + step._ThisStep + ": " + contents.name);
			return;
		}
		if (!press)
			return;
		UIPopupDialog_CreateNickname nickname = Object.FindObjectOfType<UIPopupDialog_CreateNickname>();
		if (contents is UIWidget_TutorialStepContents_NetworkEvent)
		{
			if (nickname != null && _seen.Add("nickname"))
			{
				((UIInput)typeof(UIPopupDialog_CreateNickname).GetField("_Input_Nickname", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(nickname)).value = "Summoner";
				Step("nickname \"Summoner\", press OnButton_OK: " + Press("OnButton_OK"));
			}
			return;
		}
		if (contents is UIWidget_TutorialStepContents_HeroHeal)
		{
			if (_seen.Add("heal"))
				Step("press OnButton_10001: " + Press("OnButton_10001") + ", OnButton_10002: " + Press("OnButton_10002"));
		}
		else
			contents.OnButton_Process();
	}

	static bool Active<T>() where T : Component
	{
		return Object.FindObjectOfType<T>() != null;
	}

	static void OnPacket(PacketBase packet)
	{
		if (TutorialShowing)
			TutorialPrefab.Print(packet);
		switch (packet.packetType)
		{
		case PacketType.ConnectSession:
			Step("session connected");
			break;
		case PacketType.Account_Create:
			_accountCreated = true;
			Step("account created");
			break;
		case PacketType.Account_Login:
			Step(_accountCreated ? "signed in to the new account" : "saved account found, signed in");
			break;
		case PacketType.ConnectGame:
			Step("game server connected");
			break;
		case PacketType.InitializeLoading:
			Step("user data loaded");
			break;
		}
	}

	// assets/ beside Game.sln, from the program's folder, the working folder or this source
	// file's folder up.
	static string FindAssets([CallerFilePath] string source = "")
	{
		foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), Path.GetDirectoryName(source) })
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "Game.sln")))
					return Path.Combine(dir.FullName, "assets");
		throw new DirectoryNotFoundException("assets/ not found; pass --assets DIR");
	}
}
