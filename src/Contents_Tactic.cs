/*
 * Turns tactic UI actions (summon, level-up start, finishing a level-up by time or by ruby, and
 * slot switching) into game-server requests. Successful responses are re-raised to the UI as
 * Contents_Tactic.Event values. After loading and after each level-up start, a
 * Tactic_LevelUpComplete schedule is added for every tactic whose level-up is still running.
 * Responses that change tactic state also rebuild TacticAlarmDictionary.
 */
using System;
using NetCommon;
using UI;
using Utility;

public class Contents_Tactic : AContentsController
{
	/// <summary>
	/// Most values are raised after a successful server response. UI_ShowDlg_TacticSwitch is raised
	/// straight from the ShowTacticSwitchDialog UI event, with no request sent.
	/// </summary>
	public enum Event
	{
		Tactic_Summon,
		Tactic_Change,
		Tactic_LvUpStart,
		Tactic_LvUpCompleteByTime,
		Tactic_LvUpCompleteByRuby,
		UI_ShowDlg_TacticSwitch,
	}

	protected override void OnInitialize()
	{
		UIEventCallback.Add( UIEvent.TacticSummon, OnUIEvent );
		UIEventCallback.Add( UIEvent.TacticLevelUp, OnUIEvent );
		UIEventCallback.Add( UIEvent.TacticLevelUpCompleteByRuby, OnUIEvent );
		UIEventCallback.Add( UIEvent.TacticLevelUpCompleteByTime, OnUIEvent );
		UIEventCallback.Add( UIEvent.TacticSwitch, OnUIEvent );
		UIEventCallback.Add( UIEvent.ShowTacticSwitchDialog, OnUIEvent );
	}

	protected override void OnNetworkEvent( NetCommon.PacketBase packet )
	{
		NetCommon.HTTP_S2C_PacketBase httpPacket = packet as NetCommon.HTTP_S2C_PacketBase;
		if( httpPacket.ErrorCodeEnum != NetCommon.ErrorCode.Success )
		{
			return;
		}

		if( packet.packetType == NetCommon.PacketType.InitializeLoading )
		{
			// Restores timers for level-ups that were already in progress when the session began.
			AddEventTimer();
		}
		else if( packet.packetType == NetCommon.PacketType.Tactic_Create )
		{
			NetCommon.S2C_Tactic_Create p = (NetCommon.S2C_Tactic_Create)packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				// Rebuilt before the popup and event, so anything they trigger reads alarm state
				// that already includes the new tactic.
				TacticAlarmDictionary.Rebuild();
				UIScreen_Popup.Show<UIPopupDialog_TacticSummonComplete>( "UIPopupDialog_TacticSummonComplete", false, dlg =>{
					// The popup is filled from NetDataContainer by ID, not from the packet's own
					// tactic object.
					dlg.InitInfo( NetCommon.NetDataContainer.GetTacticInfo(p.Tactic.ID) );
				} );

				UIContentsUpdater.EventCall(Event.Tactic_Summon, p.Tactic );
				Singleton<InGame.GameManagerInterface>.Instance.PlaySound( Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Tactic_Summon );
			}
		}
		else if( packet.packetType == NetCommon.PacketType.Tactic_LevelUpStart )
		{
			NetCommon.S2C_Tactic_LevelUpStart p = (NetCommon.S2C_Tactic_LevelUpStart)packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				// Re-scans every tactic rather than just this one. The IsExist check inside
				// AddEventTimer stops tactics that already have a timer from being scheduled
				// twice.
				AddEventTimer();
				NetCommon.TacticInfo info = NetCommon.NetDataContainer.GetTacticInfo(p.TacticID);
				UIContentsUpdater.EventCall(Event.Tactic_LvUpStart, info );
			}
		}
		else if( packet.packetType == NetCommon.PacketType.Tactic_LevelUpCompleteByTime )
		{
			NetCommon.S2C_Tactic_LevelUpCompleteByTime p = (NetCommon.S2C_Tactic_LevelUpCompleteByTime)packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				TacticAlarmDictionary.Rebuild();
				NetCommon.TacticInfo info = NetCommon.NetDataContainer.GetTacticInfo(p.TacticID);
				UIContentsUpdater.EventCall(Event.Tactic_LvUpCompleteByTime, info );
			}
		}
		else if( packet.packetType == NetCommon.PacketType.Tactic_LevelUpCompleteByRuby )
		{
			NetCommon.S2C_Tactic_LevelUpCompleteByRuby p = (NetCommon.S2C_Tactic_LevelUpCompleteByRuby)packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				TacticAlarmDictionary.Rebuild();
				NetCommon.TacticInfo info = NetCommon.NetDataContainer.GetTacticInfo(p.TacticID);
				UIContentsUpdater.EventCall( Event.Tactic_LvUpCompleteByRuby, info );
			}
		}
		else if( packet.packetType == NetCommon.PacketType.Tactic_Change )
		{
			NetCommon.S2C_Tactic_Change p = ( NetCommon.S2C_Tactic_Change )packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				// The in-game side is updated first, using the inventory tactic ID and the tactic
				// now equipped. Only then are listeners given the slot and the equipped ID.
				Singleton<InGame.GameManagerInterface>.Instance.TacticChange( p.InvenTacticID, NetCommon.NetDataContainer.GetTacticInfo( p.EquipTacticId ) );
				UIContentsUpdater.EventCall(Event.Tactic_Change, p.EquipTacticSlot, p.EquipTacticId );
			}
		}
	}

	/// <summary>
	/// Schedules level-up completion only for tactics whose completion second is still in the
	/// future. With curTime 1000, a tactic completing at 1600 gets a 1000–1600 timer, while one at
	/// 900 or 0 is skipped.
	/// </summary>
	private void AddEventTimer()
	{
		long curTime = UnixDateTimeHelper.ToUnixTimeTotalSecond( System.DateTime.UtcNow, ExcelData.DataManager.GMT );

		for( int i = 0; i < NetCommon.NetDataContainer.Tactic_InfoList.InfoList.Count; ++i )
		{
			NetCommon.TacticInfo info = NetCommon.NetDataContainer.Tactic_InfoList.InfoList[i];
			if( info.LevelUpCompleteTimeSec > curTime )
			{
				// The check is keyed by the TacticInfo object as well as the event type, so each
				// tactic can have its own timer.
				if( !ScheduleManager.IsExist( ScheduleEvent.Tactic_LevelUpComplete, info ) )
				{
					ScheduleManager.Add( ScheduleEvent.Tactic_LevelUpComplete, curTime, info.LevelUpCompleteTimeSec, info );
				}
			}
		}
	}

	protected override void OnScheduleEvent( ScheduleInfo info ) {}
	protected override void OnGameEvent( InGame.GameEvent eventType, InGame.RPG_Player rpg, object arg1, object arg2 ) { }
	protected override void OnUIEvent( Enum uiEvent, params object[] args )
	{
		if( uiEvent.Equals( UIEvent.TacticSummon ) )
		{
			int id = (int)args[0];
			Send_SummonTactic(id);
		}
		else if( uiEvent.Equals( UIEvent.TacticLevelUp ) )
		{
			// These three requests take a whole TacticInfo in args[0], and only its ID is sent.
			Send_TacticLvUpStart( (NetCommon.TacticInfo)args[0] );
		}
		else if( uiEvent.Equals( UIEvent.TacticLevelUpCompleteByTime ) )
		{
			Send_TacticLvUpCompleteByTime( (NetCommon.TacticInfo)args[0] );
		}
		else if( uiEvent.Equals( UIEvent.TacticLevelUpCompleteByRuby ) )
		{
			Send_TacticLvUpCompleteByRuby( (NetCommon.TacticInfo)args[0] );
		}
		else if( uiEvent.Equals( UIEvent.TacticSwitch ) )
		{
			int from = (int)args[0];
			int to = (int)args[1];
			// args[0] is the equipped slot and args[1] is the inventory tactic ID that replaces
			// it, matching how Send_TacticSwitch fills the packet.
			Send_TacticSwitch(from,to);
		}
		else if( uiEvent.Equals( UIEvent.ShowTacticSwitchDialog ) )
		{
			NetCommon.DeckInfo deck = ( NetCommon.DeckInfo )args[0];
			int index = ( int )args[1];
			UIContentsUpdater.EventCall( Event.UI_ShowDlg_TacticSwitch, deck, index);
		}
	}

	void Send_SummonTactic( int id )
	{
		Singleton<GameApplication>.Instance.SendLog_UIEvent( "LobbyScene", "BT TacticSummon", id );

		NetCommon.C2S_Tactic_Create p = new NetCommon.C2S_Tactic_Create();
		p.ItemId = id;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_TacticLvUpStart( NetCommon.TacticInfo info )
	{
		NetCommon.C2S_Tactic_LevelUpStart p = new NetCommon.C2S_Tactic_LevelUpStart();
		p.TacticID = info.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_TacticLvUpCompleteByTime( NetCommon.TacticInfo info )
	{
		NetCommon.C2S_Tactic_LevelUpCompleteByTime p = new NetCommon.C2S_Tactic_LevelUpCompleteByTime();
		p.TacticID = info.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_TacticLvUpCompleteByRuby( NetCommon.TacticInfo info )
	{
		NetCommon.C2S_Tactic_LevelUpCompleteByRuby p = new NetCommon.C2S_Tactic_LevelUpCompleteByRuby();
		p.TacticID = info.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_TacticSwitch( int from, int to )
	{
		NetCommon.C2S_Tactic_Change p = new NetCommon.C2S_Tactic_Change();
		p.EquipTacticSlot = from;
		p.InvenTacticID = to;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}
}
