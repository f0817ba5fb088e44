/*
 * Drives the tutorial flow between the UI and the server. It listens for tutorial-related UI
 * events and turns step changes and nickname requests into packets for the game server. It relays
 * talk, visibility and content-update requests back to UI listeners as UIContentsUpdater events.
 * The player's current step lives in NetDataContainer.UserInfo.TutorialStep, and the value
 * Step_Max marks a finished tutorial, which stops the tutorial popup from opening when the lobby
 * loads. A successful nickname reply is passed on to the UI and also becomes the analytics user
 * id.
 */
using System;

using ExcelData;
using UnityEngine;
using UI;
using InGame;
using NetCommon;
using NetCommon.Client;

public class Contents_Tutorial : AContentsController
{
	/// <summary>
	/// The values are compared against the stored int step, so their order matters:
	/// Step_1_LevelUpGuide is 0, and Step_Max (15) is the value that counts as finished.
	/// </summary>
	public enum TutorialStep
	{
		Step_1_LevelUpGuide,
		Step_2_LevelUpSkillGet,
		Step_3_CampMove,
		Step_4_AddHero1,
		Step_5_EnterBattle1,
		Step_6_HeroHpHeal,
		Step_7_AddHero2,
		Step_8_EnterBattle2,
		Step_9_HeroSummon,
		Step_10_AddHero3,
		Step_11_EnterBattle3,
		Step_12_EquipEnchant,
		Step_13_EnterBattle4,
		Step_14_TacticcResearch,
		Step_15_EnterBattle5,
		Step_Max,
		Tutorial_Complete
	}

	public enum Event
	{
		Event_ContentsUpdate,
		Event_Step_Complete,
		Event_SummonerTalk,
		Event_UIVisible,
		Event_CreateNickname
	}

	// ==========================================================================================================
	//
	//	Initialize
	//
	// ==========================================================================================================

	public Contents_Tutorial()
	{
	}

	/// <summary>
	/// OnUIEvent is the one handler for every registered event, and it tells them apart by
	/// comparing the event value.
	/// </summary>
	protected override void OnInitialize()
	{
		UIEventCallback.Add(UIEvent.LobbyScene_Loaded, OnUIEvent);
		UIEventCallback.Add(UIEvent.Tutorial_ContentsUpdate, OnUIEvent);
		UIEventCallback.Add(UIEvent.Tutorial_Step_Change, OnUIEvent);
		UIEventCallback.Add(UIEvent.Tutorial_SummonerTalk, OnUIEvent);
		UIEventCallback.Add(UIEvent.Tutorial_UIVisible, OnUIEvent);

		UIEventCallback.Add(UIEvent.Tutorial_CreateNickname, OnUIEvent);
		
	}

	// ==========================================================================================================
	//
	//	Event
	//
	// ==========================================================================================================

	protected override void OnNetworkEvent(PacketBase packet)
	{
		// Any reply whose error code is not Success is dropped here, so the UI hears about a
		// nickname only after the server accepts it.
		HTTP_S2C_PacketBase responsePacket = packet as HTTP_S2C_PacketBase;
		if (responsePacket.ErrorCodeEnum != ErrorCode.Success)
			return;

		if (packet.packetType == PacketType.CreateNickname) {
			S2C_CreateNickname nicknamePacket = packet as S2C_CreateNickname;
			UIContentsUpdater.EventCall(Contents_Tutorial.Event.Event_CreateNickname, nicknamePacket);

			// 구글 애널리틱스 유저 아이디 교체
			Utility.Singleton<GameApplication>.Instance.SetGAUserID( nicknamePacket.Nickname );
		}
	}

	protected override void OnScheduleEvent(ScheduleInfo packet)
	{
	}

	protected override void OnGameEvent(GameEvent eventType, RPG_Player rpg, object arg1, object arg2)
	{
		if (NetDataContainer.UserInfo.TutorialStep == (int)Contents_Tutorial.TutorialStep.Step_Max)
			return;
	}

	// ==========================================================================================================
	//
	//	Send (UI에서만 호출, 프로토콜 Send)
	//
	// ==========================================================================================================

	private void Send_TutorialStep(int id)
	{
		// The local step is written before the packet goes out, so the next lobby load reopens the
		// popup at this step without waiting for a server reply.
		NetDataContainer.UserInfo.TutorialStep = id;

		C2S_TutorialStep packet = new C2S_TutorialStep();
		packet.Step = id;
		NetManager.Instance.SendToGame(packet);
	}

	private void Send_CreateNickname( string nick )
	{
		C2S_CreateNickname packet = new C2S_CreateNickname();
		packet.Nickname = nick;
		NetManager.Instance.SendToGame(packet);
	}

	private void Send_TutorialComplete()
	{
		C2S_TutorialComplete packet = new C2S_TutorialComplete();
		NetManager.Instance.SendToGame(packet);
	}

	// ==========================================================================================================
	//
	//	UI 이벤트
	//
	// ==========================================================================================================

	protected override void OnUIEvent(Enum uiEvent, params object[] args)
	{
		if (uiEvent.Equals(UIEvent.LobbyScene_Loaded))
		{
			// 튜토리얼 완료일경우 이벤트 무시 (returnScene시 LobbyScene이 다시 호출됨)
			if (NetDataContainer.UserInfo.TutorialStep == (int)Contents_Tutorial.TutorialStep.Step_Max)
			{
				return;
			}

			// 튜토리얼 팝업 생성
			if (NetDataContainer.UserInfo.TutorialStep != (int)Contents_Tutorial.TutorialStep.Step_Max)
			{
				UIScreen_Popup.Show<UIPopupDialog_Tutorial>("UIPopupDialog_Tutorial", true, (UIPopupDialog_Tutorial dlg) =>
				{
					dlg.Init(NetDataContainer.UserInfo.TutorialStep);
				});
			}
		}
		else if (uiEvent.Equals(UIEvent.Tutorial_SummonerTalk))
		{
			string msg = (string)args[0];
			UIContentsUpdater.EventCall(Event.Event_SummonerTalk, msg);
		}
		else if (uiEvent.Equals(UIEvent.Tutorial_UIVisible))
		{
			// args[0] must hold a boxed int, because unboxing a boxed enum straight to int throws
			// InvalidCastException; args[1] must be a boxed bool.
			Tutorial_Function_UIVisible.UIElement element = (Tutorial_Function_UIVisible.UIElement)(int)args[0];
			bool isVisible = (bool)args[1];
			UIContentsUpdater.EventCall(Event.Event_UIVisible, element, isVisible);
		}
		else if (uiEvent.Equals(UIEvent.Tutorial_Step_Change))
		{
			Contents_Tutorial.TutorialStep type = (Contents_Tutorial.TutorialStep)(int)args[0];
			int bState = (int)args[1];

			// Step 15 is never stored as a step. A state of 0 sends the completion packet, and any
			// other state for it sends nothing. Example: args {3, 1} gives Step_4_AddHero1 and
			// sends step 3, and the state is ignored.
			if (type == Contents_Tutorial.TutorialStep.Step_15_EnterBattle5)
			{
				// 마지막 완료 step
				if (bState == 0)
				{
					Send_TutorialComplete();
				}
			}
			else
			{
				Send_TutorialStep((int)type);
			}
		}
		else if (uiEvent.Equals(UIEvent.Tutorial_ContentsUpdate))
		{
			Contents_Tutorial.TutorialStep type = (Contents_Tutorial.TutorialStep)(int)args[0];
			int bState = (int)args[1];

			// This is only forwarded to UI listeners; no packet is sent and the stored step is
			// left unchanged.
			UIContentsUpdater.EventCall(Event.Event_ContentsUpdate, type, bState);
		}
		else if (uiEvent.Equals(UIEvent.Tutorial_CreateNickname))
		{
			string nick = (string)args[0];
			Send_CreateNickname(nick);
		}
	}
}
