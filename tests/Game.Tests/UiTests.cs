/*
 * Tests of the UI layer run against EngineHost, each test in the "Engine" collection so xUnit
 * never runs them alongside one another. The constructor resets the host, sends its log lines into
 * _Log and clears UIEventCallback and UIContentsUpdater. Dispose clears them again and puts back
 * the earlier log sink. Tests register dialog prefabs at resource paths, add screen components,
 * then drive dialogs or a scroll list. The nickname tests build the whole stack in OpenNickname
 * and read the packets that the static send hook catches.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NetCommon;
using NetCommon.Client;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The UI layer: dialogs loaded from their UIDialogPath prefab through a screen, and a dialog
	/// button reaching its Contents_* controller through UIEvent.
	/// </summary>
	[Collection("Engine")]
	public class UiTests : IDisposable
	{
		const string NicknamePath = "Dialog/Dlg_PopupTutorial/UIPopupDialog_CreateNickname";
		readonly List<string> _Log = new List<string>();
		/// <summary>
		/// Captured at field initialisation, before the constructor replaces the sink, so Dispose
		/// can restore it.
		/// </summary>
		readonly Action<string> _OldSink = EngineHost.LogSink;

		public UiTests()
		{
			EngineHost.Reset();
			// The lock guards the shared list for any log line written while a test reads it.
			EngineHost.LogSink = line => { lock (_Log) _Log.Add(line); };
			UIEventCallback.RemoveAll();
			UIContentsUpdater.RemoveAll();
		}

		public void Dispose()
		{
			// OpenNickname points this static hook at a test's list, so it is cleared before the
			// next test runs.
			NetManager._Delegate_OnSend = null;
			UIEventCallback.RemoveAll();
			UIContentsUpdater.RemoveAll();
			EngineHost.LogSink = _OldSink;
			EngineHost.Reset();
		}

		// As the host serves a dialog: a prefab of its type at the path of its UIDialogPath.
		static GameObject RegisterDialog(string path, Type type)
		{
			// The prefab carries the dialog's component, so any copy made from it has that
			// component too.
			GameObject prefab = EngineHost.BuildPrefab(type.Name, type);
			EngineHost.RegisterResource(path, prefab);
			return prefab;
		}

		static T Screen<T>() where T : Component
		{
			return new GameObject(typeof(T).Name).AddComponent<T>();
		}

		[Fact]
		public void Dialog_LoadsFromItsPath_AndItsScreenKeepsOneCopyById()
		{
			GameObject prefab = RegisterDialog(NicknamePath, typeof(UIPopupDialog_CreateNickname));
			GameObject loaded = null;
			UIDialogLoader.LoadDlg<UIPopupDialog_CreateNickname>(go => loaded = go);
			Assert.Equal("UIPopupDialog_CreateNickname", loaded.name);
			// The loader hands back a copy, never the registered prefab itself.
			Assert.NotSame(prefab, loaded);
			Assert.NotNull(loaded.GetComponent<UIPopupDialog_CreateNickname>());

			UIScreen_Popup screen = Screen<UIScreen_Popup>();
			List<UIPopupDialog_CreateNickname> shown = new List<UIPopupDialog_CreateNickname>();
			// The first Show creates the dialog under the screen. After Hide, the second Show must
			// return that same instance rather than a new one.
			UIScreen_Popup.Show<UIPopupDialog_CreateNickname>("UIPopupDialog_CreateNickname", false, shown.Add);
			shown[0].Hide();
			UIScreen_Popup.Show<UIPopupDialog_CreateNickname>("UIPopupDialog_CreateNickname", false, shown.Add);
			Assert.Same(shown[0], shown[1]);
			Assert.Same(screen.transform, shown[1].transform.parent);
			Assert.True(shown[1].IsShow());
		}

		[Fact]
		public void Dialog_WithoutItsPrefab_IsReportedAndNotShown()
		{
			bool called = false;
			// loaded starts non-null, so the Null check below proves the callback ran with null
			// rather than never ran.
			GameObject loaded = new GameObject();
			UIDialogLoader.LoadDlg<UIPopupDialog_CreateNickname>(go => loaded = go);
			Screen<UIScreen_Popup>();
			UIScreen_Popup.Show<UIPopupDialog_CreateNickname>("UIPopupDialog_CreateNickname", false, dlg => called = true);

			Assert.Null(loaded);
			Assert.False(called);
			// The missing path has to appear in a captured log line.
			Assert.Contains(_Log, line => line.Contains(NicknamePath));
		}

		// The warehouse and quest lists: rows only for the view, and a scroll refills just the
		// rows of the line that came in.
		[Fact]
		public void ScrollList_MakesRowsForTheView_AndRefillsOnlyTheLinesScrolledIn()
		{
			UIDraggablePanel2 list = new GameObject("List", typeof(UIPanel)).AddComponent<UIDraggablePanel2>();
			// The view is 200 by 500. With ten items, only indexes 0 to 3 get rows at Init.
			list.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 200, 500);
			// The row template is private, so it is set by reflection.
			typeof(UIDraggablePanel2).GetField("_ItemTemplate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, new GameObject("Row"));
			List<int> filled = new List<int>();

			list.Init(10, (item, index) => filled.Add(index));
			Assert.Equal(new[] { 0, 1, 2, 3 }, filled);

			filled.Clear();
			// Moving the panel up by 450 and stepping once should fill only indexes 4 and 5. Row 0
			// is dropped and row 2 sits at -400.
			list.transform.localPosition = new Vector3(0, 450, 0);
			EngineHost.Step();
			Assert.Equal(new[] { 4, 5 }, filled);
			Assert.Null(list.FindItem(0));
			Assert.Equal(-400f, list.FindItem(2).Target.transform.localPosition.y);

			// An index of -1 refills nothing, so the count stays at the two fills from the scroll.
			list.UpdateItemContents(-1);
			Assert.Equal(2, filled.Count);
		}

		// The tutorial's nickname popup with the tables loaded, the system popup screen for its
		// messages, Contents_Tutorial registered and the offline NetManager catching what is sent.
		UIPopupDialog_CreateNickname OpenNickname(List<PacketBase> sent)
		{
			TableAssets.LoadDataManager();
			GameObject system = RegisterDialog("Dialog/Dlg_PopupSystem/UIPopupDialog_System", typeof(UIPopupDialog_System));
			// The system popup reads its private _DialogTypeGroup, so five child groups are built
			// and set on the prefab before any copy is shown.
			GameObject[] groups = new GameObject[5];
			for (int i = 0; i < groups.Length; i++)
			{
				groups[i] = new GameObject("Group" + i);
				groups[i].transform.parent = system.transform;
			}
			typeof(UIPopupDialog_System).GetField("_DialogTypeGroup", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(system.GetComponent<UIPopupDialog_System>(), groups);
			RegisterDialog(NicknamePath, typeof(UIPopupDialog_CreateNickname));
			Screen<UIScreen_SystemPopup>();
			Screen<UIScreen_Popup>();

			GameObject net = EngineHost.BuildPrefab("NetManager", typeof(NetManager));
			// The server entry is added to the prefab before Instantiate so the live copy has it.
			// The FAKE sender with an empty base URL keeps sends inside the process.
			net.GetComponent<NetManager>()._ServerInfoList.Add(new HttpConnectServerInfo { serverType = ServerType.Session, baseURL = "", senderType = SenderType.FAKE });
			UnityEngine.Object.Instantiate(net);
			// Set after the NetManager exists, so every send lands in the caller's list.
			NetManager._Delegate_OnSend = sent.Add;
			InGame.GameManagerInterface.CreateInstance();
			ContentsController.Tutorial.Initialize();

			UIPopupDialog_CreateNickname dlg = null;
			// dlg stays null if Show never calls back.
			UIScreen_Popup.Show<UIPopupDialog_CreateNickname>("UIPopupDialog_CreateNickname", false, d => dlg = d);
			return dlg;
		}

		static UIInput Input(UIPopupDialog_CreateNickname dlg)
		{
			// The input field is private and is read by reflection.
			return (UIInput)typeof(UIPopupDialog_CreateNickname).GetField("_Input_Nickname", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
		}

		[Fact]
		public void Nickname_Ok_GoesThroughContentsTutorial_ToTheServer()
		{
			List<PacketBase> sent = new List<PacketBase>();
			UIPopupDialog_CreateNickname dlg = OpenNickname(sent);
			Input(dlg).value = "Hero12";

			dlg.OnButton_OK();

			// A valid name gives exactly one packet, and it carries the typed nickname.
			C2S_CreateNickname packet = Assert.IsType<C2S_CreateNickname>(Assert.Single(sent));
			Assert.Equal("Hero12", packet.Nickname);
			// Success must raise no system popup.
			Assert.Null(UIScreen_SystemPopup.instance.FindChild<UIPopupDialog_System>());
		}

		// A second mistake before the first message is answered: its message waits for the answer.
		[Fact]
		public void Nickname_TwoMistakes_ShowTheirMessagesOneAfterTheOther()
		{
			UIPopupDialog_CreateNickname dlg = OpenNickname(new List<PacketBase>());
			Input(dlg).value = "ab";
			// "ab" fails the first check. The second press with "ab cd" comes before that message
			// is answered.
			dlg.OnButton_OK();
			Input(dlg).value = "ab cd";
			dlg.OnButton_OK();

			UIPopupDialog_System popup = UIScreen_SystemPopup.instance.FindChild<UIPopupDialog_System>();
			UILabel message = (UILabel)typeof(UIPopupDialog_System).GetField("_Label_Message", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup);
			Assert.Equal(ExcelData.DataManager.GetString("IDS_TUTONICKNAME_05"), message.text);
			// Answering the first message brings up the queued one in the same popup.
			popup.OnButton_OK();
			Assert.True(popup.IsShow());
			Assert.Equal(ExcelData.DataManager.GetString("IDS_TUTONICKNAME_07"), message.text);
			// With no message left waiting, OK hides the popup.
			popup.OnButton_OK();
			Assert.False(popup.IsShow());
		}

		// Each mistake stops at its own check with its own message, and nothing is sent.
		[Theory]
		[InlineData("ab", "IDS_TUTONICKNAME_05")]
		[InlineData("ab#cd", "IDS_TUTONICKNAME_06")]
		[InlineData("ab cd", "IDS_TUTONICKNAME_07")]
		[InlineData("theGMking", "IDS_TUTONICKNAME_09")]
		public void Nickname_Mistake_ShowsItsMessage_AndSendsNothing(string nickname, string messageId)
		{
			List<PacketBase> sent = new List<PacketBase>();
			UIPopupDialog_CreateNickname dlg = OpenNickname(sent);
			Input(dlg).value = nickname;

			dlg.OnButton_OK();

			// A failed check must stop before anything is sent.
			Assert.Empty(sent);
			UIPopupDialog_System popup = UIScreen_SystemPopup.instance.FindChild<UIPopupDialog_System>();
			Assert.True(popup.IsShow());
			UILabel message = (UILabel)typeof(UIPopupDialog_System).GetField("_Label_Message", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup);
			Assert.Equal(ExcelData.DataManager.GetString(messageId), message.text);
		}
	}
}
