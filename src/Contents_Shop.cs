/*
 * Drives the shop from the client side: UI events become requests to the game server, and
 * successful responses are re-broadcast to the UI as Contents_Shop.Event values. Cash purchases
 * (rubies and monthly items) take two round trips. First the client asks the server for a
 * developer payload. It then runs the store purchase with that payload and sends the store's
 * receipt JSON back to the server. Two schedules keep shop state current. Shop_Reset is registered
 * at loading and re-registered every time it fires. Shop_CampEventClose is registered when an
 * event shop is created and clears the expiry that gates creating the next one.
 */
using System;
using NetCommon;
using System.Collections.Generic;
using UnityEngine;

using ExcelData;
using UI;
using InGame;
using Utility;
using UnityLibrary.InAppBilling;

public class Contents_Shop : AContentsController
{
	/// <summary>
	/// Raised through UIContentsUpdater.EventCall for UI listeners. All but Shop_CloseEvent are
	/// raised only from a successful server response; Shop_CloseEvent is raised by the close
	/// schedule.
	/// </summary>
	public enum Event
	{
		Shop_CreateEvent,		//이벤트 상점 생성
		Shop_CloseEvent,		//이벤트 상점 종료
		Shop_RefreshGoodsList,	//상품 리스트 로드
		Shop_BuyGoods,			//구매 완료

		Shop_BuyMonthlyItem,	//월간 판매 상품 구매 완료

		Shop_Recharge_RubyByCash,	//캐쉬로 루비 구매
		Shop_Recharge_CoinByRuby,	//루비로 코인 구매
	}

	/// <summary>
	/// Every registered UI event goes to the single OnUIEvent dispatcher. DeckGoCamp and
	/// DeckExitIndun are registered here so that entering a camp or leaving a dungeon can trigger
	/// an event-shop request.
	/// </summary>
	protected override void OnInitialize()
	{
		UIEventCallback.Add( UIEvent.ShopRefresh, OnUIEvent );
		UIEventCallback.Add( UIEvent.ShopBuyItem, OnUIEvent );

		UIEventCallback.Add( UIEvent.Shop_Recharge_RubyByCash, OnUIEvent );
		UIEventCallback.Add( UIEvent.Shop_Recharge_CoinByRuby, OnUIEvent );

		UIEventCallback.Add( UIEvent.Shop_BuyMonthlyItem, OnUIEvent );

		UIEventCallback.Add( UIEvent.DeckGoCamp, OnUIEvent );
		UIEventCallback.Add( UIEvent.DeckExitIndun, OnUIEvent );
	}

	protected override void OnScheduleEvent( ScheduleInfo info )
	{
		//이벤트 상점
		if( info.eventType == ScheduleEvent.Shop_CampEventClose ) 
		{
			// Reset before the close event is raised, so handlers reading UserInfo already see no
			// active event shop. It also lets the next DeckGoCamp or DeckExitIndun in OnUIEvent
			// request a new event shop.
			NetCommon.NetDataContainer.UserInfo.Shop_EventShopExpireTimeSec = 0;
			UIContentsUpdater.EventCall( Event.Shop_CloseEvent );

			List<RPG_Player> rpg_list = Singleton<GameManagerInterface>.Instance.RPGList;
			for( int i = 0 ; i < rpg_list.Count ; ++i )
			{
				// Only players in camp mode are affected. Each is restarted in camp mode with the
				// same deck, dungeon and stage IDs it was already using.
				BattleInfo.CreateInfo info_ = rpg_list[i].BattleInfo.createInfo;

				if( info_.isCampMode == false ) continue;

				Singleton<GameManagerInterface>.Instance.PlayCampMode( info_.deckID, info_.indunID, info_.stageID );
			}
		}
		//상점 리프래쉬
		else if( info.eventType == ScheduleEvent.Shop_Reset )
		{
			// The timed refresh is requested first, then the schedule is re-armed for the
			// following reset time. Without the second call the refresh would happen only once per
			// session.
			Send_ShopRefreshByTime();
			AddShopRefreshEvent();
		}
	}

	/// <summary>
	/// Registers the Shop_Reset schedule from the current GMT-adjusted Unix second to the next
	/// normal shop refresh time. It is called after loading and again each time the schedule fires,
	/// which chains one refresh per period.
	/// </summary>
	void AddShopRefreshEvent()
	{
		//상점 리로드 이벤트 등록
		long curTime = UnixDateTimeHelper.ToUnixTimeTotalSecond( System.DateTime.UtcNow, DataManager.GMT );
		long nextResetTime = UI.Utililty.GetNextNormalShopRefreshTime();

		ScheduleManager.Add( ScheduleEvent.Shop_Reset, curTime, nextResetTime, null );
	}

	protected override void OnGameEvent( GameEvent eventType, RPG_Player rpg, object arg1, object arg2 ) { }
	protected override void OnNetworkEvent( NetCommon.PacketBase packet )
	{
		NetCommon.HTTP_S2C_PacketBase httpPacket = packet as NetCommon.HTTP_S2C_PacketBase;
		// A response whose error code is not Success is dropped here, so none of the branches
		// below run for a failed request.
		if( httpPacket.ErrorCodeEnum != NetCommon.ErrorCode.Success )
		{
			return;
		}
		//로딩시
		if( packet.packetType == NetCommon.PacketType.InitializeLoading )
		{
			NetCommon.S2C_InitializeLoading p = ( NetCommon.S2C_InitializeLoading )packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				// Starts the periodic refresh chain once initial loading succeeds.
				AddShopRefreshEvent();
			}
		}
		else if( packet.packetType == NetCommon.PacketType.DailyReloading )
		{
			NetCommon.S2C_DailyReloading p = ( NetCommon.S2C_DailyReloading )packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
			}
		}
		//이벤트 상점 생성
		else if( packet.packetType == NetCommon.PacketType.Shop_CreateEvent )
		{
			NetCommon.S2C_Shop_CreateEvent p = ( NetCommon.S2C_Shop_CreateEvent )packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				// Listeners receive the whole response packet.
				UIContentsUpdater.EventCall( Event.Shop_CreateEvent, p );

				long curTime = UnixDateTimeHelper.ToUnixTimeTotalSecond( System.DateTime.UtcNow, DataManager.GMT );
				// The close schedule runs until the expiry second that the server supplied. When
				// it fires, OnScheduleEvent closes the shop and clears the expiry.
				ScheduleManager.Add( ScheduleEvent.Shop_CampEventClose, curTime, p.ShopExpireTimeSec, null );
			}
		}
		//상품 리프래쉬시
		else if( packet.packetType == NetCommon.PacketType.Shop_RefreshGoodsList )
		{
			NetCommon.S2C_Shop_RefreshGoodsList p = ( NetCommon.S2C_Shop_RefreshGoodsList )packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				UIContentsUpdater.EventCall( Event.Shop_RefreshGoodsList, p );
			}
		}
		//상품 리프래쉬시 (정기리프래쉬)
		else if( packet.packetType == NetCommon.PacketType.Shop_RefreshGoodsList_By_Time )
		{
			NetCommon.S2C_Shop_RefreshGoodsList_By_Time p = ( NetCommon.S2C_Shop_RefreshGoodsList_By_Time )packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				// A timed refresh raises the same Shop_RefreshGoodsList event as a manual refresh,
				// so the UI handles both alike. Only the packet type passed along differs.
				UIContentsUpdater.EventCall( Event.Shop_RefreshGoodsList, p );
			}
		}
		//상품 구매시
		else if( packet.packetType == NetCommon.PacketType.Shop_BuyGoods )
		{
			NetCommon.S2C_Shop_BuyGoods p = ( NetCommon.S2C_Shop_BuyGoods )packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				UIContentsUpdater.EventCall( Event.Shop_BuyGoods, p );

				//SFX
				BattleUtil.PlaySound( Singleton<GameConstData>.Instance.InGameEffectList.Sound_Item_Purchase );
			}
		}
		//코인 구매시
		else if( packet.packetType == NetCommon.PacketType.Recharge_CoinByRuby )
		{
			NetCommon.S2C_Recharge_CoinByRuby p = ( NetCommon.S2C_Recharge_CoinByRuby )packet;
			if( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				UIContentsUpdater.EventCall( Event.Shop_Recharge_CoinByRuby, p );
				UI.UIScreen_SystemPopup.PopupShopItemBuyComplete( null );
			}
		}
		//루비 구매 by 캐쉬(인앱)
		else if( packet.packetType == NetCommon.PacketType.Recharge_RubyByCash_DevelopPayload )
		{
			// This is the server's answer to Send_Shop_Recharge_RubyByCash_DevelopPayload. The
			// purchase itself only starts here, once the server has supplied the payload for this
			// package.
			NetCommon.S2C_Recharge_RubyByCash_DevelopPayload res = ( NetCommon.S2C_Recharge_RubyByCash_DevelopPayload )packet;
			if( res.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
                //Logic :  3. 포인트 변경 패킷 복호화에 필요한 DevelopPayload와 로컬 패키지 정보를 이용하여 인앱 요청 패킷을 만든후 요청을 보낸다.
                ExcelData.Data_ShopPackageItem package = ExcelData.DataManager.Data_ShopPackageItem.Find(res.PackageId);
				// An unknown package ID is logged and the purchase is abandoned; no store request
				// is made.
				if( package == null )
				{
					Debug.LogError( string.Format( "구매실패 패키지 아이템 아이디 없음 {0}", res.PackageId ) );
					return;
				}

				PurchasePackage packageRequest = new PurchasePackage();
				packageRequest.ProductId = package.MarketGoodsID;

				(AbstractPurchaseController.Instance as GooglePurchaseController).developerPayload = res.DevelopPayload;
				AbstractPurchaseController.Instance.PurchasePackage( packageRequest,
					( result ) =>
					{
						// A successful store purchase forwards the store's original JSON as the
						// receipt, together with the same package ID. The server's
						// Recharge_RubyByCash reply then completes the flow below.
						Send_Shop_Recharge_RubyByCash( res.PackageId, result.originalJson );
					},
					( msg ) =>
					{

					} );
			}
		}
		else if( packet.packetType == NetCommon.PacketType.Recharge_RubyByCash )
		{
			NetCommon.S2C_Recharge_RubyByCash p = ( NetCommon.S2C_Recharge_RubyByCash )packet;
			if ( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				// Final step of the ruby flow: the server has accepted the receipt, so the
				// completion popup is shown and listeners are told.
				UI.UIScreen_SystemPopup.PopupShopItemBuyComplete( null );
				UIContentsUpdater.EventCall( Event.Shop_Recharge_RubyByCash, p );
			}
		}



		else if( packet.packetType == NetCommon.PacketType.Shop_BuyMonthlyItem_DevelopPayload )
		{
			// Same two-step flow as rubies, answering Send_Shop_BuyMonthlyItem_DevelopPayload. It
			// needs one more lookup, because the monthly shop row only names a package item.
			NetCommon.S2C_Shop_BuyMonthlyItem_DevelopPayload res = (NetCommon.S2C_Shop_BuyMonthlyItem_DevelopPayload)packet;
			if (res.ErrorCodeEnum == NetCommon.ErrorCode.Success)
			{
				//Logic :  3. 포인트 변경 패킷 복호화에 필요한 DevelopPayload와 로컬 패키지 정보를 이용하여 인앱 요청 패킷을 만든후 요청을 보낸다.
				ExcelData.Data_EventItemMonthyShop package = ExcelData.DataManager.Data_EventItemMonthyShop.Find(res.ItemMonthlyShopID);
				if (package == null)
				{
					Debug.LogError(string.Format("구매실패 월별상점아이디 없음 {0}", res.ItemMonthlyShopID));
					return;
				}

				// The store product ID comes from the package item's MarketGoodsID. Both table
				// lookups must succeed before anything is bought.
				ExcelData.Data_ShopPackageItem package1 = ExcelData.DataManager.Data_ShopPackageItem.Find(package.PackageItemID);
				if (package1 == null)
				{
					Debug.LogError(string.Format("구매실패 패키지 아이템 아이디 없음 {0}", package.PackageItemID ));
					return;
				}


				PurchasePackage packageRequest = new PurchasePackage();
				packageRequest.ProductId = package1.MarketGoodsID;

				(AbstractPurchaseController.Instance as GooglePurchaseController).developerPayload = res.DevelopPayload;
				AbstractPurchaseController.Instance.PurchasePackage(packageRequest,
					(result) =>
					{
						// The receipt is sent under the monthly shop ID rather than the package
						// ID, which matches how the request was first made.
						Send_Shop_BuyMonthlyItem(res.ItemMonthlyShopID, result.originalJson );
					},
					(msg) =>
					{

					});
			}
		}
		else if( packet.packetType == NetCommon.PacketType.Shop_BuyMonthlyItem )
		{
			NetCommon.S2C_Shop_BuyMonthlyItem p = ( NetCommon.S2C_Shop_BuyMonthlyItem )packet;
			if ( p.ErrorCodeEnum == NetCommon.ErrorCode.Success )
			{
				UI.UIScreen_SystemPopup.PopupShopItemBuyComplete( null );
				UIContentsUpdater.EventCall( Event.Shop_BuyMonthlyItem, p );
			}
		}
	}

	void Send_ShopRefreshByTime()
	{
		NetCommon.C2S_Shop_RefreshGoodsList_By_Time p = new NetCommon.C2S_Shop_RefreshGoodsList_By_Time();
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_ShopRefresh()
	{
		NetCommon.C2S_Shop_RefreshGoodsList p = new NetCommon.C2S_Shop_RefreshGoodsList();
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	/// <summary>
	/// Buys the goods in one slot of one shop. The server's Shop_BuyGoods reply raises
	/// Shop_BuyGoods and plays the purchase sound.
	/// </summary>
	void Send_Shop_ButyGoods( int ShopID, int SlotIndex )
	{
		NetCommon.C2S_Shop_BuyGoods p = new NetCommon.C2S_Shop_BuyGoods();
		p.ShopId = ShopID;
		p.ShopSlotIndex = SlotIndex;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_Shop_BuyMonthlyItem( int id, string receipt )
	{
		NetCommon.C2S_Shop_BuyMonthlyItem p = new NetCommon.C2S_Shop_BuyMonthlyItem();
		p.ItemMonthlyShopID = id;
		p.Receipt = receipt;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	/// <summary>
	/// First step of a monthly-item cash purchase: it only asks for a payload. The actual store
	/// purchase starts in OnNetworkEvent when the reply arrives.
	/// </summary>
	void Send_Shop_BuyMonthlyItem_DevelopPayload( int id )
	{
		NetCommon.C2S_Shop_BuyMonthlyItem_DevelopPayload p = new NetCommon.C2S_Shop_BuyMonthlyItem_DevelopPayload();
		p.ItemMonthlyShopID = id;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_EventShop()
	{
		NetCommon.C2S_Shop_CreateEvent p = new NetCommon.C2S_Shop_CreateEvent();
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_Shop_Recharge_CoinByRuby( int packageID )
	{
		// Coins are bought with rubies in a single round trip, with no payload or receipt step.
		// The button press is logged before the request goes out.
		Singleton<GameApplication>.Instance.SendLog_UIEvent( "LobbyScene", "BT PurchaseCoin", packageID );

		NetCommon.C2S_Recharge_CoinByRuby p = new NetCommon.C2S_Recharge_CoinByRuby();
		p.PackageId = packageID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	void Send_Shop_Recharge_RubyByCash( int packageID, string receipt )
	{
		Singleton<GameApplication>.Instance.SendLog_UIEvent( "LobbyScene", "BT PurchaseRuby", packageID );

		NetCommon.C2S_Recharge_RubyByCash p = new NetCommon.C2S_Recharge_RubyByCash();
		p.PackageId = packageID;
		p.Receipt = receipt;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	/// <summary>
	/// First step of a ruby cash purchase; it carries only the package ID.
	/// </summary>
	void Send_Shop_Recharge_RubyByCash_DevelopPayload( int packageID )
	{
		NetCommon.C2S_Recharge_RubyByCash_DevelopPayload p = new NetCommon.C2S_Recharge_RubyByCash_DevelopPayload();
		p.PackageId = packageID;
		Singleton<NetCommon.Client.NetManager>.Instance.SendToGame( p );
	}

	/// <summary>
	/// Each branch unboxes its arguments by position. For example, ShopBuyItem expects args[0] to
	/// be the shop ID and args[1] to be the slot index, both boxed ints; any other boxed type
	/// throws InvalidCastException.
	/// </summary>
	protected override void OnUIEvent( Enum uiEvent, params object[] args )
	{
		if( uiEvent.Equals( UIEvent.ShopRefresh ) )
		{
			Send_ShopRefresh();
		}
		else if( uiEvent.Equals( UIEvent.ShopBuyItem ) )
		{
			int ShopID = ( int )args[0];
			int SlotIndex = ( int )args[1];
			Send_Shop_ButyGoods( ShopID, SlotIndex );
		}
		else if( uiEvent.Equals( UIEvent.Shop_BuyMonthlyItem ) )
		{
			int id = ( int )args[0];
			Send_Shop_BuyMonthlyItem_DevelopPayload( id );
		}
		else if( uiEvent.Equals( UIEvent.Shop_Recharge_RubyByCash ) )
		{
			int id = ( int )args[0];
			Send_Shop_Recharge_RubyByCash_DevelopPayload( id );
		}
		else if( uiEvent.Equals( UIEvent.Shop_Recharge_CoinByRuby ) )
		{
			int id = ( int )args[0];
			Send_Shop_Recharge_CoinByRuby( id );
		}
		else if( uiEvent.Equals( UIEvent.DeckGoCamp ) || uiEvent.Equals( UIEvent.DeckExitIndun ) )//캠프,인던 입장시 이벤트 상점 체크
		{
			//이벤트 상점 진행중임
			if( NetCommon.NetDataContainer.UserInfo.Shop_EventShopExpireTimeSec > 0 )
			{
				// A positive expiry means an event shop is still running, so no new one is
				// requested. The close schedule resets this to 0.
				return;
			}
			// The server's Shop_CreateEvent reply raises Shop_CreateEvent and arms the close
			// schedule.
			Send_EventShop();
		}
	}
}
