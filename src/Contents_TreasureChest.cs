/*
 * Sends treasure-chest requests (first gamble, confirming the first result, second gamble) from UI
 * events. Successful responses are re-raised as Contents_TreasureChest.Event values. After loading
 * and after each first gamble, it schedules timers for the normal and advanced free-chest
 * cooldowns that have not yet expired. It also rebuilds TreasureAlarmDictionary after a first
 * gamble.
 */
using System;
using NetCommon;
using UI;
using Utility;

public class Contents_TreasureChest : AContentsController
{
	public enum Event
	{
		Treasure_FirstGamble,
		Treasure_FirstConfirm,
		Treasure_SecondGamble,
	}

	protected override void OnInitialize()
	{
		UIEventCallback.Add( UIEvent.TreasureFirstTry, OnUIEvent );
		UIEventCallback.Add( UIEvent.TreasureFirstItemGet, OnUIEvent );
		UIEventCallback.Add( UIEvent.TreasureSecondTry, OnUIEvent );
	}
	/// <summary>
	/// Compares each free-chest expiry with the current GMT-adjusted second. With curTime 5000, an
	/// expiry of 5600 adds a 5000–5600 timer, while an expiry of 4000 adds nothing. The last
	/// argument (1 or 11) is passed through as the schedule's payload.
	/// </summary>
	private void AddEventTimer()
	{
		long curTime = UnixDateTimeHelper.ToUnixTimeTotalSecond( System.DateTime.UtcNow, ExcelData.DataManager.GMT );

		if( NetCommon.NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec > curTime )
		{
			// Checked by event type alone, so while one Normal cooldown timer exists, no second
			// one is added even if the expiry has changed.
			if( !ScheduleManager.IsExist(ScheduleEvent.Treasure_Normal_FreeCool ) )
				ScheduleManager.Add( ScheduleEvent.Treasure_Normal_FreeCool, curTime, NetCommon.NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec, 1 );
		}

		if( NetCommon.NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec > curTime )
		{
			if( !ScheduleManager.IsExist(ScheduleEvent.Treasure_Advanced_FreeCool ) )
				ScheduleManager.Add( ScheduleEvent.Treasure_Advanced_FreeCool, curTime, NetCommon.NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec, 11 );
		}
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
			AddEventTimer();
		}
		else if( packet.packetType == NetCommon.PacketType.Treasure_FirstGamble )
		{
			NetCommon.S2C_Treasure_FirstGamble p = (NetCommon.S2C_Treasure_FirstGamble)packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				UIContentsUpdater.EventCall( Event.Treasure_FirstGamble, p );
			}

			// Runs after every successful first gamble. It picks up any new free-chest expiry from
			// UserInfo so the alarm and cooldown timers match it.
			TreasureAlarmDictionary.Rebuild();
			AddEventTimer();
		}
		else if( packet.packetType == NetCommon.PacketType.Treasure_SecondGamble )
		{
			NetCommon.S2C_Treasure_SecondGamble p = (NetCommon.S2C_Treasure_SecondGamble)packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				UIContentsUpdater.EventCall(Event.Treasure_SecondGamble, p );
			}
		}
		else if( packet.packetType == NetCommon.PacketType.Treasure_FirstConfirm )
		{
			NetCommon.S2C_Treasure_FirstConfirm p = (NetCommon.S2C_Treasure_FirstConfirm)packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				UIContentsUpdater.EventCall( Event.Treasure_FirstConfirm, p );
			}
		}
	}
	protected override void OnScheduleEvent( ScheduleInfo packet ) { }
	protected override void OnGameEvent( InGame.GameEvent eventType, InGame.RPG_Player rpg, object arg1, object arg2 ) { }
	protected override void OnUIEvent( Enum uiEvent, params object[] args )
	{
		if( uiEvent.Equals( UIEvent.TreasureFirstTry ) )
		{
			int id = ( int )args[0];
			Send_TreasureFirstTry( id );
		}
		else if( uiEvent.Equals( UIEvent.TreasureSecondTry ) )
		{
			int id = (int)args[0];
			Send_Treasure_SecondGamble( id );
		}
		else if( uiEvent.Equals( UIEvent.TreasureFirstItemGet ) )
		{
			int id = (int)args[0];
			Send_Treasure_FirstConfirm( id );
		}
	}
	/// <summary>
	/// Only the first try is logged as a button press. The second gamble and the confirm requests
	/// send their packets without logging.
	/// </summary>
	public void Send_TreasureFirstTry(int id)
	{
		Singleton<GameApplication>.Instance.SendLog_UIEvent( "LobbyScene", "BT TreasureStart", id );
		NetCommon.C2S_Treasure_FirstGamble packet = new NetCommon.C2S_Treasure_FirstGamble();
		packet.TreasureId = id;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	public void Send_Treasure_SecondGamble( int id )
	{
		NetCommon.C2S_Treasure_SecondGamble packet = new NetCommon.C2S_Treasure_SecondGamble();
		packet.TreasureID = id;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	public void Send_Treasure_FirstConfirm( int id )
	{
		NetCommon.C2S_Treasure_FirstConfirm packet = new NetCommon.C2S_Treasure_FirstConfirm();
		packet.TreasureID = id;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}
}
