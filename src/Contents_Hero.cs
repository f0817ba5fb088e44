/*
 * Connects the hero screens to the game server and to the running battle. UI events registered in
 * OnInitialize reach OnUIEvent, which unpacks their positional arguments and calls a Send_* method
 * that builds one client-to-server packet. The server's reply comes back through OnNetworkEvent,
 * which rebuilds alarm state, shows popups, updates the in-game manager for heroes placed in a
 * deck, and broadcasts an Event value through UIContentsUpdater. Timed actions (revival and
 * reincarnation completion) are kept as ScheduleManager entries whose user data is the hero ID.
 * OnScheduleEvent turns a fired entry back into a completion request.
 */
using UnityEngine;
using System;
using ExcelData;
using NetCommon;
using InGame;
using UI;
using Utility;

public class Contents_Hero : AContentsController
{
	/// <summary>
	/// Values broadcast through UIContentsUpdater.EventCall, mostly after a successful server
	/// reply, so listeners can refresh against data that is already updated.
	/// </summary>
	public enum Event
	{
		Hero_Summon,
		Hero_ReincarnationByTime,
		Hero_ReincarnationByRuby,
		Hero_ReincarnationCompelteByTime,
		Hero_ReincarnationCompelteByRuby,
		Hero_Awake,
		Hero_HpHeal,
		Hero_LvUp,
		Hero_Death,
		Hero_RebirthByRuby,
		Hero_RebirthByTime,
		Hero_Change,

		Equipment_Enchant,
		Equipment_Promotion,

		/// <summary>
		/// The only value raised straight from a UI event without a server round trip (see the
		/// ShowHeroSwitchDialog branch).
		/// </summary>
		UI_ShowDlg_HeroSwitch,
	}

	/// <summary>
	/// Every UI event is routed to the same OnUIEvent handler. An event added here is silently
	/// ignored unless OnUIEvent also gets a matching branch. Completion of a timed reincarnation is
	/// not a UI event; it comes from the schedule.
	/// </summary>
	protected override void OnInitialize()
	{
		UIEventCallback.Add( UIEvent.HeroSummon,						OnUIEvent );
		UIEventCallback.Add( UIEvent.HeroLevelUp,						OnUIEvent );
		UIEventCallback.Add( UIEvent.HeroReincarnationByTime,			OnUIEvent );
		UIEventCallback.Add( UIEvent.HeroReincarnationByRuby,			OnUIEvent );
		UIEventCallback.Add( UIEvent.HeroReincarnationCompleteByRuby,	OnUIEvent );
		UIEventCallback.Add( UIEvent.HeroAwake,							OnUIEvent );
		UIEventCallback.Add( UIEvent.HeroSwitch,						OnUIEvent );
		UIEventCallback.Add( UIEvent.HeroHeal,							OnUIEvent );
		UIEventCallback.Add( UIEvent.HeroDirectRegen,					OnUIEvent );
		UIEventCallback.Add( UIEvent.EquipmentEnchant,					OnUIEvent );
		UIEventCallback.Add( UIEvent.EquipmentPromotion,				OnUIEvent );
		UIEventCallback.Add( UIEvent.ShowHeroSwitchDialog,				OnUIEvent );
	}

	/// <summary>
	/// User data holds the boxed hero ID given to ScheduleManager.Add, so it is cast straight back
	/// to int. Schedule events of any other type fall through and are ignored.
	/// </summary>
	protected override void OnScheduleEvent( ScheduleInfo packet )
	{
		if ( packet.eventType == ScheduleEvent.Hero_RegenByTime )
		{
			int heroID = (int)packet.userData;
			Send_HeroRebirthByTime( heroID );
			return;
		}
		if ( packet.eventType == ScheduleEvent.Hero_ReincarnationByTime )
		{
			int heroID = (int)packet.userData;
			// The completion sender takes a HeroInfo, so the ID is resolved against the current
			// data first. The sender reads only its ID.
			NetCommon.HeroInfo info = NetDataContainer.GetHeroInfo( heroID );
			Send_HeroReincarnationCompleteByTime( info );
			return;
		}
	}

	/// <summary>
	/// Restores revival timers from the loaded hero list. RebirthTimeSec of 0 or less means the
	/// hero is not waiting to revive. For example, with utcNow 1000: RebirthTimeSec 900 has already
	/// passed and is requested now, while 1200 is scheduled. An exact match (1000) is scheduled,
	/// not sent.
	/// </summary>
	void AddEventHeroReviveTime()
	{
		var heroList = NetDataContainer.Hero_InfoList.HeroList;
		// Taken once for the whole pass with the same conversion used when timers are added
		// elsewhere in this class, so it is comparable with the server's second-based expiry
		// values.
		var utcNow = UnixDateTimeHelper.ToUnixTimeTotalSecond( System.DateTime.UtcNow, DataManager.GMT );
		for ( int i=0; i<heroList.Count; ++i )
		{
			var info = heroList[ i ];
			if ( info.RebirthTimeSec > 0L )
			{
				if ( utcNow > info.RebirthTimeSec )
				{
					Send_HeroRebirthByTime( info.ID );
				}
				else
				{
					ScheduleManager.Add( ScheduleEvent.Hero_RegenByTime, utcNow, info.RebirthTimeSec, info.ID );
				}
			}
		}
	}

	/// <summary>
	/// Same pattern as AddEventHeroReviveTime, applied to ReincarnationExpireTimeSec. A passed
	/// expiry sends the completion request at once; a future one is scheduled to fire
	/// OnScheduleEvent later.
	/// </summary>
	void AddEventHeroReincarnationTime()
	{
		var heroList = NetDataContainer.Hero_InfoList.HeroList;
		var utcNow = UnixDateTimeHelper.ToUnixTimeTotalSecond( System.DateTime.UtcNow, DataManager.GMT );
		for ( int i=0; i<heroList.Count; ++i )
		{
			var info = heroList[ i ];
			if ( 0 < info.ReincarnationExpireTimeSec )
			{
				if ( utcNow > info.ReincarnationExpireTimeSec )
				{
					Send_HeroReincarnationCompleteByTime( info );
				}
				else
				{
					ScheduleManager.Add( ScheduleEvent.Hero_ReincarnationByTime, utcNow, info.ReincarnationExpireTimeSec, info.ID );
				}
			}
		}
	}

	/// <summary>
	/// Only the death of a Hero-type unit on the Left team is reported to the server. Deaths of
	/// other units, or of heroes on the other team, return without any request.
	/// </summary>
	protected override void OnGameEvent( GameEvent eventType, RPG_Player rpg, object arg1, object arg2 )
	{
		if ( eventType == GameEvent.UnitDeath )
		{
			var unitBattle = arg1 as AUnitBattle;
			if ( AUnit.Type.Hero != unitBattle.UnitType ||
				 TeamType.Left != unitBattle.AllyTeam )
			{
				return;
			}
			var deckInfo = NetDataContainer.GetDeckInfo( rpg.DeckID );
			Send_HeroDeath( deckInfo, unitBattle.Data.ID );

			// A notice is shown as soon as the request is sent, without waiting for the server's
			// reply.
			UIPopupDialog_GameMessage.Show( DataManager.GetString( "IDS_TEAMNOTICE_title_1" ) );
			return;
		}
	}

	/// <summary>
	/// A reply whose error code is not Success is dropped here before any branch runs. Each branch
	/// ends with return, so at most one packet type is handled per call.
	/// </summary>
	protected override void OnNetworkEvent( PacketBase packet )
	{
		var http_packet = packet as HTTP_S2C_PacketBase;
		if ( ErrorCode.Success != http_packet.ErrorCodeEnum )
		{
			return;
		}
		// After the initial load, both kinds of hero timer are rebuilt from the expiry times in
		// the loaded data, or sent at once if already expired.
		if ( packet.packetType == PacketType.InitializeLoading )
		{
			AddEventHeroReviveTime();
			AddEventHeroReincarnationTime();
			return;
		}
		if ( packet.packetType == PacketType.Hero_Create )
		{
			var res = packet as NetCommon.S2C_Hero_Create;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				// Alarm state is rebuilt before the popup and the broadcast, so anything they show
				// reads the refreshed alarms.
				HeroAlarmDictionary.Rebuild();
				UIScreen_Popup.Show<UIPopupDialog_HeroSummonComplete>(
					"UIPopupDialog_HeroSummonComplete",
					false,
					delegate( UIPopupDialog_HeroSummonComplete dlg ){ dlg.InitInfo( NetDataContainer.GetHeroInfo( res.Hero.ID ) ); });
				Singleton<GameManagerInterface>.Instance.PlaySound( Singleton<GameConstData>.Instance.InGameEffectList.Sound_Hero_Summon );
				// Listeners receive the hero object from the reply, while the popup looks the hero
				// up again by its ID.
				UIContentsUpdater.EventCall( Event.Hero_Summon, res.Hero );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_EquipmentPromotion )
		{
			var res = packet as NetCommon.S2C_Hero_EquipmentPromotion;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				HeroAlarmDictionary.Rebuild();
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				// A null result means the hero is not placed in a deck. Only deck heroes are
				// pushed to the in-game manager, but the UI broadcast happens either way.
				var deckInfo = NetDataContainer.GetDeckInfoByHeroID( heroInfo.ID );
				if ( null != deckInfo )
				{
					Singleton<GameManagerInterface>.Instance.OnHeroEquipmentPromotion( deckInfo.ID, heroInfo.ID );
				}
				UIContentsUpdater.EventCall( Event.Equipment_Promotion, heroInfo );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_ReincarnationByTime )
		{
			var res = packet as NetCommon.S2C_Hero_ReincarnationByTime;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				HeroAlarmDictionary.Rebuild();
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				var deckInfo = NetDataContainer.GetDeckInfoByHeroID( heroInfo.ID );
				if ( null != deckInfo )
				{
					// A timed reincarnation only starts here; the in-game side is told that the
					// hero is reincarnating, and completion waits for the schedule.
					Singleton<GameManagerInterface>.Instance.HeroReincarnation( deckInfo.ID, heroInfo.ID );
				}
				long utcNow = UnixDateTimeHelper.ToUnixTimeTotalSecond( System.DateTime.UtcNow, DataManager.GMT );
				// The completion timer uses the expiry read from the hero info as it now stands.
				// When it fires, OnScheduleEvent sends the completion request.
				ScheduleManager.Add( ScheduleEvent.Hero_ReincarnationByTime, utcNow, heroInfo.ReincarnationExpireTimeSec, heroInfo.ID );
				UIContentsUpdater.EventCall( Event.Hero_ReincarnationByTime, heroInfo );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_ReincarnationByRuby )
		{
			var res = packet as NetCommon.S2C_Hero_ReincarnationByRuby;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				HeroAlarmDictionary.Rebuild();
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				var deckInfo = NetDataContainer.GetDeckInfoByHeroID( heroInfo.ID );
				// Paying with ruby finishes at once, so this branch shows the success popup and
				// tells the in-game side the hero is complete, with no timer.
				UIScreen_Popup.Show<UIPopupDialog_HeroReincarnationSuccess>(
					"UIPopupDialog_HeroReincarnationSuccess",
					false,
					delegate( UIPopupDialog_HeroReincarnationSuccess dlg ){ dlg.InitInfo( heroInfo ); });
				if ( null != deckInfo )
				{
					int slotIndex = deckInfo.GetHeroSlotIndex_By_HeroID( res.HeroID );
					// A negative index means the hero is not in any slot of that deck, so the
					// in-game side is not touched.
					if ( 0 <= slotIndex )
					{
						Singleton<GameManagerInterface>.Instance.HeroReincarnationComplete( deckInfo.ID, res.HeroID, slotIndex );
					}
				}
				UIContentsUpdater.EventCall( Event.Hero_ReincarnationByRuby, heroInfo );
			}
			return;
		}
		// Reply to the request sent when a reincarnation timer runs out. It is handled like the
		// ruby completion below and differs only in the Event value broadcast.
		if ( packet.packetType == PacketType.Hero_ReincarnationCompleteByTime )
		{
			var res = packet as NetCommon.S2C_Hero_ReincarnationCompleteByTime;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				HeroAlarmDictionary.Rebuild();
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				UIScreen_Popup.Show<UIPopupDialog_HeroReincarnationSuccess>(
					"UIPopupDialog_HeroReincarnationSuccess",
					false,
					delegate( UIPopupDialog_HeroReincarnationSuccess dlg ){ dlg.InitInfo( heroInfo ); });
				// The deck is found from the hero info, and the slot index is then resolved within
				// that deck before the battle is updated.
				var slot = NetDataContainer.GetDeckInfo( heroInfo );
				if ( null != slot )
				{
					int index = slot.GetHeroSlotIndex_By_HeroID( res.HeroID );
					if ( 0 <= index )
					{
						Singleton<GameManagerInterface>.Instance.HeroReincarnationComplete( slot.ID, res.HeroID, index );
					}
				}
				UIContentsUpdater.EventCall( Event.Hero_ReincarnationCompelteByTime, heroInfo );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_ReincarnationCompleteByRuby )
		{
			var res = packet as NetCommon.S2C_Hero_ReincarnationCompleteByRuby;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				HeroAlarmDictionary.Rebuild();
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				UIScreen_Popup.Show<UIPopupDialog_HeroReincarnationSuccess>(
					"UIPopupDialog_HeroReincarnationSuccess",
					false,
					delegate( UIPopupDialog_HeroReincarnationSuccess dlg ){ dlg.InitInfo( heroInfo ); });
				var slot = NetDataContainer.GetDeckInfo( heroInfo );
				if ( null != slot )
				{
					int index = slot.GetHeroSlotIndex_By_HeroID( res.HeroID );
					if ( 0 <= index )
					{
						Singleton<GameManagerInterface>.Instance.HeroReincarnationComplete( slot.ID, res.HeroID, index );
					}
				}
				UIContentsUpdater.EventCall( Event.Hero_ReincarnationCompelteByRuby, heroInfo );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_Awake )
		{
			var res = packet as NetCommon.S2C_Hero_Awake;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				HeroAlarmDictionary.Rebuild();
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				UIScreen_Popup.Show<UIPopupDialog_HeroAwakeSuccess>(
					"UIPopupDialog_HeroAwakeSuccess",
					false,
					delegate( UIPopupDialog_HeroAwakeSuccess dlg ){ dlg.InitInfo( heroInfo ); });
				UIContentsUpdater.EventCall( Event.Hero_Awake, heroInfo );
			}
			return;
		}
		// No alarm rebuild happens here. The in-game hero receives the HP now stored in the hero
		// info, and only when the hero is in a deck.
		if ( packet.packetType == PacketType.Hero_HpHeal )
		{
			var res = packet as NetCommon.S2C_Hero_HpHeal;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				var deckInfo = NetDataContainer.GetHeroDeck( res.HeroID );
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				if ( null != deckInfo )
				{
					var stat = HeroStat.GetHeroStat( heroInfo, NetDataContainer.UserInfo.Item_InfoList, true );
					Singleton<GameManagerInterface>.Instance.OnHeroHpHeal( deckInfo.ID, res.HeroID, heroInfo.HP );
				}
				BattleUtil.PlaySound( Singleton<GameConstData>.Instance.InGameEffectList.Sound_Hero_Heal );
				UIContentsUpdater.EventCall( Event.Hero_HpHeal, NetDataContainer.GetHeroInfo( res.HeroID ) );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_EquipmentEnchant )
		{
			var res = packet as NetCommon.S2C_Hero_EquipmentEnchant;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				// The sound and broadcast happen whether or not the hero is in a deck. The
				// broadcast carries both the hero and the enchanted equipment looked up from the
				// reply's IDs.
				HeroAlarmDictionary.Rebuild();
				var deckInfo = NetDataContainer.GetHeroDeck( res.HeroID );
				BattleUtil.PlaySound( Singleton<GameConstData>.Instance.InGameEffectList.Sound_Hero_Gear_Enchant );
				UIContentsUpdater.EventCall( Event.Equipment_Enchant, NetDataContainer.GetHeroInfo( res.HeroID ), NetDataContainer.GetEquipmentInfo( res.HeroID, res.EquipID ) );
			}
			return;
		}
		// The in-game level-up and its sound go only to a hero placed in a deck. The skill unlock
		// popup and the broadcast follow for every hero.
		if ( packet.packetType == PacketType.Hero_LevelUp )
		{
			var res = packet as NetCommon.S2C_Hero_LevelUp;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				HeroAlarmDictionary.Rebuild();
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				var deckInfo = NetDataContainer.GetHeroDeck( heroInfo.ID );
				if ( null != deckInfo )
				{
					Singleton<GameManagerInterface>.Instance.OnHeroLevelUp( deckInfo.ID, heroInfo.ID, heroInfo.HP );
					Singleton<GameManagerInterface>.Instance.PlaySound( deckInfo.ID, Singleton<GameConstData>.Instance.InGameEffectList.Sound_Hero_LevelUp );
				}
				var heroData = DataManager.Data_UnitHero.Find( heroInfo.ID );
				// The unlock popup is shown for the first skill whose LimitLv equals the new level
				// exactly. If skills unlock at 1, 10 and 20 and the hero reaches 10, index 1 is
				// shown. A hero whose level passes a limit without matching it shows nothing. At
				// most one popup appears per reply.
				for ( int i = 0; i < heroData.Skill.Length; ++i )
				{
					var skillData = DataManager.GetSkill<Data_SkillUnit>( heroData.Skill[ i ] );
					if (  skillData.LimitLv == heroInfo.LV )
					{
						UIScreen_Popup.Show<UIPopupDialog_HeroSkillUnlock>(
							"UIPopupDialog_HeroSkillUnlock",
							false,
							delegate( UIPopupDialog_HeroSkillUnlock dlg ){
								// The delegate captures the loop variable. Because the loop breaks
								// right after, i keeps the matched skill index when the popup runs
								// this.
								dlg.InitInfo( heroInfo, i );
							});
						break;
					}
				}
				UIContentsUpdater.EventCall( Event.Hero_LvUp, heroInfo );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_Death )
		{
			var res = packet as NetCommon.S2C_Hero_Death;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				// The server gives the time at which HP is full again. Scheduling it makes
				// OnScheduleEvent send the timed rebirth request at that moment.
				long utcNow = UnixDateTimeHelper.ToUnixTimeTotalSecond( System.DateTime.UtcNow, DataManager.GMT );
				ScheduleManager.Add( ScheduleEvent.Hero_RegenByTime, utcNow, res.HpFullTimeSec, res.HeroID );
				UIContentsUpdater.EventCall( Event.Hero_Death, NetDataContainer.GetHeroInfo( res.HeroID ) );
			}
			return;
		}
		// Timed and ruby rebirth replies are handled the same way, reviving the hero's deck slot
		// in battle, and differ only in the Event value broadcast.
		if ( packet.packetType == PacketType.Hero_RebirthByTime )
		{
			var res = packet as NetCommon.S2C_Hero_RebirthByTime;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				var deckInfo = NetDataContainer.GetDeckInfo( heroInfo );
				if ( null != deckInfo )
				{
					int slotIndex = deckInfo.GetHeroSlotIndex_By_HeroID( res.HeroID );
					if ( 0 <= slotIndex )
					{
						Singleton<GameManagerInterface>.Instance.HeroRebirth( deckInfo.ID, slotIndex );
					}
				}
				UIContentsUpdater.EventCall( Event.Hero_RebirthByTime, heroInfo );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_RebirthByRuby )
		{
			var res = packet as NetCommon.S2C_Hero_RebirthByRuby;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				var heroInfo = NetDataContainer.GetHeroInfo( res.HeroID );
				var deckInfo = NetDataContainer.GetDeckInfo( heroInfo );
				if ( null != deckInfo )
				{
					int slotIndex = deckInfo.GetHeroSlotIndex_By_HeroID( res.HeroID );
					if ( 0 <= slotIndex )
					{
						Singleton<GameManagerInterface>.Instance.HeroRebirth( deckInfo.ID, slotIndex );
					}
				}
				UIContentsUpdater.EventCall( Event.Hero_RebirthByRuby, heroInfo );
			}
			return;
		}
		if ( packet.packetType == PacketType.Hero_Change )
		{
			var res = packet as NetCommon.S2C_Hero_Change;
			if ( ErrorCode.Success == res.ErrorCodeEnum )
			{
				// The deck and slot come straight from the reply, so no hero lookup is needed. The
				// equip sound plays only when the reply's DeckHeroID is positive.
				Singleton<GameManagerInterface>.Instance.HeroChange( res.DeckID, res.DeckHeroSlotID );
				if ( 0 < res.DeckHeroID )
				{
					Singleton<GameManagerInterface>.Instance.PlaySound( res.DeckID, Singleton<GameConstData>.Instance.InGameEffectList.Sound_Hero_Equip );
				}
				// Listeners get the deck info, the slot and the hero ID now in it, in that order.
				UIContentsUpdater.EventCall( Event.Hero_Change, NetDataContainer.GetDeckInfo( res.DeckID ), res.DeckHeroSlotID, res.DeckHeroID );
			}
			return;
		}
	}

	/// <summary>
	/// Every Send_* method follows this shape: fill one C2S packet and send it to the game server.
	/// Its result arrives later in OnNetworkEvent under the matching PacketType. The summon ID
	/// travels as ItemID, and the button press is logged before sending.
	/// </summary>
	void Send_SummonHero( int id )
	{
		Singleton<GameApplication>.Instance.SendLog_UIEvent( "LobbyScene", "BT HeroSummon", id );
		var packet = new NetCommon.C2S_Hero_Create();
		packet.ItemID = id;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroRebirthByTime( int heroID )
	{
		var packet = new NetCommon.C2S_Hero_RebirthByTime();
		packet.HeroID = heroID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroDeath( NetCommon.DeckInfo info, int heroID )
	{
		var packet = new NetCommon.C2S_Hero_Death();
		packet.HeroID = heroID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroLvUp( NetCommon.HeroInfo heroInfo )
	{
		var packet = new NetCommon.C2S_Hero_LevelUp();
		packet.HeroID = heroInfo.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroReincarnationByTime( NetCommon.HeroInfo heroInfo, int passive )
	{
		var packet = new NetCommon.C2S_Hero_ReincarnationByTime();
		packet.HeroID = heroInfo.ID;
		packet.HeroPassiveID = passive;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroReincarnationByRuby( NetCommon.HeroInfo heroInfo, int passive )
	{
		var packet = new NetCommon.C2S_Hero_ReincarnationByRuby();
		packet.HeroID = heroInfo.ID;
		packet.HeroPassiveID = passive;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroReincarnationCompleteByTime( NetCommon.HeroInfo heroInfo )
	{
		var packet = new NetCommon.C2S_Hero_ReincarnationCompleteByTime();
		packet.HeroID = heroInfo.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroReincarnationCompleteByRuby( NetCommon.HeroInfo heroInfo )
	{
		var packet = new NetCommon.C2S_Hero_ReincarnationCompleteByRuby();
		packet.HeroID = heroInfo.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroAwake( NetCommon.HeroInfo heroInfo )
	{
		var packet = new NetCommon.C2S_Hero_Awake();
		packet.HeroID = heroInfo.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroHpHeal( NetCommon.HeroInfo heroInfo )
	{
		var packet = new NetCommon.C2S_Hero_HpHeal();
		packet.HeroID = heroInfo.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	/// <summary>
	/// The outgoing hero is identified by its slot together with its current battle HP, and the
	/// incoming hero by its ID, sent as WarehouseHeroID.
	/// </summary>
	void Send_HeroSwitch( NetCommon.DeckInfo deckInfo, int fromSlotID, int to, int fromHP )
	{
		var packet = new NetCommon.C2S_Hero_Change();
		packet.DeckID = deckInfo.ID;
		packet.DeckHeroSlot = fromSlotID;
		packet.DeckHeroHP = fromHP;
		packet.WarehouseHeroID = to;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_EquipmentEnchant( NetCommon.HeroInfo hero, NetCommon.EquipInfo equip )
	{
		var packet = new NetCommon.C2S_Hero_EquipmentEnchant();
		packet.HeroID = hero.ID;
		packet.EquipID = equip.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_EquipmentPromotion( NetCommon.HeroInfo hero )
	{
		var packet = new NetCommon.C2S_Hero_EquipmentPromotion();
		packet.HeroID = hero.ID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	void Send_HeroRebirthByRuby( NetCommon.DeckInfo deckInfo, int heroID )
	{
		var packet = new NetCommon.C2S_Hero_RebirthByRuby();
		packet.HeroID = heroID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( packet );
	}

	/// <summary>
	/// Arguments are positional and cast directly, so a caller must pass them in the order and
	/// types each branch reads. A wrong type throws on the cast, and too few arguments throw on
	/// indexing.
	/// </summary>
	protected override void OnUIEvent( System.Enum uiEvent, params object[] args )
	{
		if ( uiEvent.Equals( UI.UIEvent.HeroSummon ) )
		{
			int heroID = (int)args[ 0 ];
			Send_SummonHero( heroID );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.HeroLevelUp ) )
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[ 0 ];
			Send_HeroLvUp( heroInfo );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.HeroHeal ) )
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[ 0 ];
			Send_HeroHpHeal( heroInfo );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.HeroReincarnationByTime ) )
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[ 0 ];
			int passive = (int)args[ 1 ];
			Send_HeroReincarnationByTime( heroInfo, passive );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.HeroReincarnationByRuby ) )
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[ 0 ];
			int passive = (int)args[ 1 ];
			Send_HeroReincarnationByRuby( heroInfo, passive );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.HeroReincarnationCompleteByRuby ) )
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[ 0 ];
			Send_HeroReincarnationCompleteByRuby( heroInfo );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.HeroAwake ) )
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[ 0 ];
			Send_HeroAwake( heroInfo );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.HeroSwitch ) )
		{
			DeckInfo deckInfo = (DeckInfo)args[ 0 ];
			int fromSlotID = (int)args[ 1 ];
			int to = (int)args[ 2 ];
			// Stays 0 when the slot has no hero or the hero has no battle unit, so the server
			// receives HP 0 in that case.
			int fromHP = 0;

			var heroInfo = NetDataContainer.GetHeroInfoByDeckSlot( deckInfo.ID, fromSlotID );
			if ( null != heroInfo )
			{
				// HP is taken from the live battle unit rather than from the stored hero info, so
				// damage taken in the current fight is included.
				var rpg = Singleton<GameManagerInterface>.Instance.GetRPGByDeckID( deckInfo.ID );
				var unitBattle = rpg.UnitManager.GetUnitByID( heroInfo.ID ) as AUnitBattle;
				if ( null != unitBattle )
				{
					fromHP = (int)unitBattle.HP;
				}
			}

			// If the incoming hero already belongs to a deck, the switch is refused locally with a
			// logged error and no packet is sent.
			if ( null != NetDataContainer.GetHeroDeck( to ) )
			{
				Debug.LogError("Invalid Hero Change");
				return;
			}
			Send_HeroSwitch( deckInfo, fromSlotID, to, fromHP );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.HeroDirectRegen ) )
		{
			// Direct regeneration is sent as a ruby rebirth: args[0] is the deck and args[1] is
			// the hero ID.
			Send_HeroRebirthByRuby( (DeckInfo)args[ 0 ], (int)args[ 1 ] );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.EquipmentEnchant ) )
		{
			var heroInfo = (NetCommon.HeroInfo)args[ 0 ];
			var equipInfo = (NetCommon.EquipInfo)args[ 1 ];
			Send_EquipmentEnchant( heroInfo, equipInfo );
			return;
		}

		if ( uiEvent.Equals( UI.UIEvent.EquipmentPromotion ) )
		{
			var heroInfo = (NetCommon.HeroInfo)args[ 0 ];
			Send_EquipmentPromotion( heroInfo );
			return;
		}

        // Opening the switch dialog is purely local. The deck and slot index are forwarded to
        // listeners unchanged, and no server request is made.
        if (uiEvent.Equals(UIEvent.ShowHeroSwitchDialog))
        {
            DeckInfo deckInfo = (DeckInfo)args[0];
            int slotInedx = (int)args[1];

            UIContentsUpdater.EventCall(Event.UI_ShowDlg_HeroSwitch, deckInfo, slotInedx);
        }
	}
}
