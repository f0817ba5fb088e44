using System;

namespace NetCommon
{
	[Serializable]
	public enum PacketType
	{
		/// <summary>
		/// Only None is pinned. Every other packet takes its position: ConnectSession 1,
		/// Account_Info 2, Account_Create 3, and so on. Inserting or removing a member anywhere
		/// renumbers every later packet, so both ends must share the same ordering.
		/// </summary>
		None = 0,

		// -----------------------------
		// 기본 패킷
		// -----------------------------
		ConnectSession,	// 접속









		// ------------------------
		// 인증 패킷
		// ------------------------

		Account_Info,	// 계정 정보
		Account_Create,	// 계정 생성
		Account_Login,	// 계정 로그인
		Account_Leave,	// 계정 탈퇴
		Account_LeaveCancel,	// 계정 탈퇴 철회

		GCMRegistration,	// GCM 등록






		// ------------------------
		// 메인 패킷
		// ------------------------

		GameServerInfo,	// 게임서버 접속정보 요청
		ConnectGame,	// 게임서버 접속
			
		InitializeLoading,	// 초기 데이터 로딩

		DailyReloading,	// 일일 리로딩 

		CreateNickname,	// 닉네임 생성

	
		// 덱 컨텐츠
		Deck_Unlock,	// 덱 잠금해제
		Deck_UnlockFree,	// 덱 잠금해제 (리스트보이기 위해 그냥 잠금 해제)
		Deck_Indun_Change,	// 던전 덱 변경
		Deck_Indun_Farming_Start,	// 던전 파밍 시작
		Deck_Indun_Farming_Complete,	// 던전 파밍 완료
		Deck_Indun_Stage_Start,	// 던전 스테이지 시작
		Deck_Indun_Stage_Complete,	// 던전 스테이지 완료
		Deck_Indun_Stage_ClearBonus,	// 던전 스테이지 클리어 보너스

		Deck_Indun_Wave_Start,	// 던전 스테이지 웨이브 시작
		Deck_Indun_Wave_Complete,	// 던전 스테이지 웨이브 완료

		Deck_Indun_TicketBuy,	// 던전 입장권 구입

		// 영웅 컨텐츠
		Hero_Create,	// 영웅 생성

		Hero_ReincarnationByTime,	// 영웅 환생(시간)
		Hero_ReincarnationByRuby,	// 영웅 환생(루비)
		Hero_ReincarnationCompleteByTime,	// 영웅 환생 완료(시간)
		Hero_ReincarnationCompleteByRuby,	// 영웅 환생 완료(루비)

		Hero_Awake,	// 영웅 각성
		Hero_HpHeal,	// 영웅 HP 회복
		Hero_EquipmentEnchant,	// 영웅 장비 인첸트
		Hero_EquipmentPromotion,	// 영웅 장비 승급
		Hero_LevelUp,	// 영웅 레벨업
		Hero_Death,	// 영웅 사망
		Hero_RebirthByTime,	// 영웅 부활(시간)
		Hero_RebirthByRuby,	// 영웅 부활(루비)

		Hero_Change,	// 영웅 변경


		// 전술스킬 컨텐츠
		Tactic_Create,	// 전술스킬 생성

		Tactic_Change,	// 전술스킬 변경

		Tactic_LevelUpStart,	// 전술스킬 레벨업 시작
		Tactic_LevelUpCompleteByTime,	// 전술스킬 레벨업 완료(시간)
		Tactic_LevelUpCompleteByRuby,	// 전술스킬 레벨업 완료(루비)

		Rune_TableRemove,	// 룬 테이블 제거
		Rune_TablePush,		// 룬 테이블 넣기
		Rune_TablePop,		// 룬 테이블 빼기


		Item_Sell,	// 아이템 판매

		Arena_Play,	// 아레나 시작
		Arena_Complete,	// 아레나 완료

		Arena_Info,		// 아레나 정보
		Arena_History,	// 아레나 정보 히스토리

		Arena_RivalList,	// 아레나 매칭 목록

		Arena_Revenge,	// 아레나 복수 목록

		Arena_RankingList,	// 아레나 랭킹 목록 요청

		Arena_RemoveCool,	// 아레나 쿨타임 없애기
		Arena_BuyPlayCount,	// 아레나 횟수 구입
		
		Arena_SetDefenceDeck,	// 아레나 수비 덱 설정

		Quest_Complete,	// 퀘스트 완료
		Quest_Complete_Daily,	// 퀘스트 완료(데일리)
		
		Treasure_FirstGamble,	// 보물선 저당하기
		Treasure_FirstConfirm,	// 저당 결과
		Treasure_SecondGamble,	// 보물선 저당 된 아이템으로 저당하기

		// -----------------------------
		// 우편함
		// -----------------------------
		Mail_List,		// 메일 리스트 요청
		Mail_Read,		// 메일 읽음
		Mail_AcceptGift,	// 선물 받기

		// ------------------------
		// 상점 컨텐츠
		// ------------------------
		Shop_CreateEvent,

		// 시간에 의한 상점 갱신
		Shop_RefreshGoodsList_By_Time,
		Shop_RefreshGoodsList,	// 상점 갱신

		Shop_BuyGoods,	// 상품 구입

		Shop_BuyMonthlyItem,	// 월정액 상품 구입

		Shop_BuyMonthlyItem_DevelopPayload,	// 월정액 상품 직접 페이로드 구입


		// 튜토리얼
		TutorialStep, // 튜토리얼 스텝
		TutorialComplete,	// 튜토리얼 완료

		Friend_List,	// 친구 리스트 요청
		Friend_AddRequest,	// 친구 신청
		Friend_AddSummit,	// 친구 신청 수락
		Friend_Remove,	// 친구 제거
		Friend_SendGift,	// 친구 선물 보내기

		Recharge_HpByTime,	// 시간으로 HP 충전
		Recharge_HpByRuby,	// 루비로 HP 충전
		Recharge_CoinByRuby,	// 루비로 건조 충전
		Recharge_RubyByCash,	// 현금으로 루비 충전
		Recharge_RubyByCash_DevelopPayload,	// 현금으로 루비 충전(직접 페이로드)


		// ------------------------
		// 이벤트 컨텐츠
		// ------------------------
		Event_Login,	// 출석체크

		Event_Review,	// 리뷰



		/// <summary>
		/// Appending after Cheat is the only change that keeps every existing packet number.
		/// </summary>
		Log,		// 클라이언트 로그 패킷
		CheckPing,

		Cheat,  // 치트
	}

	[Serializable]
	public enum SenderType
	{
		/// <summary>
		/// Values are explicit, 0 to 3, so reordering these members keeps their numbers.
		/// </summary>
		UnityHTTP = 0,
		WWW = 1,
		TCP = 2,
		FAKE = 3,
	}

	[Serializable]
	public enum ServerType
	{
		/// <summary>
		/// None is 0, so an unset ServerType means None. The rest count up from Central 1 to Push
		/// 10.
		/// </summary>
		None = 0,
		Central,
		Session,
		Auth,
		Game,
		Log,
		GameSideB,
		GameArena,
		Community,
		Payment,
		Push,
	}

	[Serializable]
	public enum ServiceType
	{
		/// <summary>
		/// Develope is 0 and is therefore the default value.
		/// </summary>
		Develope =0,
		QA,
		CS,
	}

	[Serializable]
	public enum VersionType
	{
		/// <summary>
		/// MAX is 3, the count of version parts before it.
		/// </summary>
		Major=0,
		Minor,
		Build,
		MAX,
	}

	[Serializable]
	public enum UserType
	{
		/// <summary>
		/// Developer is 0, so an unset UserType reads as Developer rather than a real account kind.
		/// </summary>
		Developer = 0,
		Auth,
		Game,
	}

	[Serializable]
	public enum PlatformType
	{
		/// <summary>
		/// None is 0, so an unset PlatformType means no platform.
		/// </summary>
		None = 0,
		Facebook,
		Google,
		DeviceUID,
	}

	public enum SendInfoState
	{
		Idle,
		Send,
	}

	public struct ScheduleData
	{
		/// <summary>
		/// A default ScheduleData has _isEnable false and every time value 0.
		/// </summary>
		public bool _isEnable;
		public long _startDateTimeSec;
		public long _endDateTimeSec;
		public long _untilRepeatTimeSec;

		public long _offSet;
		public long _duration;
	}

	public enum StageResultType
	{
		/// <summary>
		/// None is 0 and is distinct from both Success and Fail.
		/// </summary>
		None = 0,
		Success,
		Fail,
		Camp,

	}

	public enum FarmingEndType
	{
		/// <summary>
		/// TimeOver is 0, so an unset FarmingEndType reads as TimeOver.
		/// </summary>
		TimeOver,
		Ruby,
		Cancel,
	}

	[Serializable]
	public enum BusyState
	{
		/// <summary>
		/// MAX is 4, one past VeryBusy.
		/// </summary>
		VerySmooth = 0,
		Smooth,	// 원활함
		Busy,	// 혼잡함
		VeryBusy,	// 매우 혼잡함
		MAX,
	};

	// ---------------------
	// 오류 코드
	// ---------------------

	public enum ErrorCode
	{
		// 성공
		Success = 0,

		// 실패
		FAILED = 1,

		/// <summary>
		/// Counting continues from FAILED: SAME_PERIOD is 2 and TimeOut_ReturnToSession is 3.
		/// </summary>
		SAME_PERIOD,	// 이미 그 기간입니다.

		// 접속 타임아웃 에러
		TimeOut_ReturnToSession,			// 접속 타임아웃

		/// <summary>
		/// The jump to 10 leaves 4 to 9 unused. Codes added above this line take 4 upward without
		/// moving anything from 10 on, as long as they stay below 10.
		/// </summary>
		Invalid_ClientVersion = 10,		// 올바른 버전이 아닙니다.
		Invalid_DeserializeError,		// 언마샬링에서 오류가 났습니다.
		Invalid_Redis_User,				// 해당 유저 정보가 없습니다.
		Invalid_Packet,					// 올바르지 않은 패킷입니다.

		/// <summary>
		/// Session_CheckingServer is 14. 15 to 39 are free before the account block is pinned at
		/// 40.
		/// </summary>
		Session_CheckingServer,				// 서버 점검중입니다.


		// 계정 서버 에러
		Auth_Account_IsNotExist = 40,		// 존재하지 않는 계정입니다.
		/// <summary>
		/// Counting from 40 has no further anchor: Duplicated is 41, LeaveState 42, and so on.
		/// Inserting or removing any code from here down shifts every later number.
		/// </summary>
		Auth_Account_Duplicated,			// 이미 존재하는 계정입니다.
		Auth_Account_LeaveState,			// 탈퇴 상태 계정 입니다.
		Auth_Account_NotLeaveState,			// 탈퇴 상태가 아닌 계정 입니다.
		Auth_Account_CreateFail,			// 계정 생성 실패했습니다.
		Auth_Account_Block,					                    // 계정이 차단되었습니다
		Auth_Invalid_GameServerID,			// 유효하지 않은 서버아이디 입니다.
		Auth_Account_UUID_EMPTY,			                    // 계정 uuid 값이 없습니다. 6/28 문제로 추가
		Auth_Invalid,							// 인증과정 에러

		User_CreateFail,		// 유저 생성 에러(낫널체크 실패등)
		User_EnterFail,		// 유저 입장 에러
		User_Invalid_AesPassword, // AES 비밀번호가 서로 다른 경우
		User_Invalid,		// 유저 정보 유효성 오류

		User_Aleady_Nickname,	// 이미 상태가 완료가 되었습니다.

		User_State_CreateFail,	// 생성 실패
		User_State_Duplicate,	// 중복된 상태 변경
		User_State_Initialize_Fail,	// 초기화 실패
		User_State_InitState_Fail,	// 초기와 대가 실패
		User_State_Invalid_State_Fail,	// 유효하지않은 상태
		User_State_Change_Fiail,	// 상태 변화 실패

		Auth_Server_Not_Exist,	// 인증 정보 서버 없음

		Auth_DataBase_Access_Not_Exist,	// 인증 데이터베이스 접근 정보 없음

		Channel_Server_Not_Exist,	// 채널 서버 정보 없음
		Channel_Community_Not_Exist,	// 커뮤니티 정보 없음

		

		Game_DataBase_Access_Not_Exist,	// 게임 데이터베이스 접근 없음
		
		
		Not_Enough_SummonerLv,		// 소환사 레벨이 부족합니다.

		NotEnough_Ruby,		// 루비가 모자람
		NotEnough_Coin,		// 건조가 모자람
		NotEnough_Key,		// 키가 모자람

		Arena_Invalid,	// 아레나 정보가 없습니다.
		Arena_History_Invalid_List,	// 아레나 히스토리 변경된 유저가 있습니다.
		Arena_History_Invalid,	// 아레나 히스토리(매칭) 없습니다.
		Arean_Enter_Restrict,	// 아레나 입장수 제한


		// --------------
		// 던전 오류 메시지
		// --------------
		Dungeon_Invalid,	// 던전정보가 없습니다.
		Dungeon_Stage_Invalid,	// 던전 스테이지 정보가 없습니다.
		Dungeon_Stage_Over_PlayCount,	// 던전 스테이지 입장 가능 횟수 초과


		Dungeon_Stage_ReturnToCamp,		// 진행중인 던전에 저장된 덱이 없습니다. 캠프 컨텐츠에서 덱 학인을 해주세요 
		Dungeon_Stage_Fail, // 던전 스테이지 실패

		Dungeon_Stage_Invalid_Complete,	// 던전 스테이지 완료 상태가 아닙니다.
		Dungeon_Stage_Not_Complete,	// 스테이지 완료 실패, 몬스터가 남아 있음

		// --------------
		// 우편 오류 메시지
		// --------------
		// 우편정보가 유효하지 않습니다.
		Mail_Invalid,

		// 서버에서 이미 제거 된 정보
		Mail_Remove,

		// 우편 상품 정보가 유효하지 않다.
		Mail_Package_Invalid,

		// 덱 정보가 유효하지 않습니다.
		Deck_Invalid,

		// 던전, 스테이지, 완료 여부 해킹방지 체크 실패
		Deck_Dungeon_History_Invalid,	

		Deck_Hero_Change_Not_Enough_HpFullTime,	// 영웅 변경에 필요한 HP 충족 시간(예전에는 HP였으나 충전시간으로 변경)

		// 아이템 정보가 유효하지 않습니다.
		Item_Invalid,

		Estate_Invalid,

		Hero_Invalid,
		Hero_Equip_Invalid,	// 영웅 장비가 유효하지 않습니다
		Hero_Reincarnation_Invalid,	// 영웅 환생 정보가 유효하지 않습니다
		Hero_Already_MaxHp,	// 영웅이 이미 HP가 여유있습니다
		Hero_Not_Enough_HpCount,	// 영웅 HP 회복 횟수가 모자름

		Treasure_Invalid,	// 보물 정보가 유효하지 않습니다.
		Treasure_Free_Progress_CoolTime,	// 보물 무료 구매 쿨타임이 남아 있음
		Treasure_Free_Limit_Count,	// 한정 무료 보물선 사용자가, 지정 재료없이 구매 하여, 구매 횟수 늘리다가 발견함

		Treasure_Temp_Item_Invalid,	// 임시 저당 아이템이 유효하지 않음
		Treasure_Temp_Storage_Invalid,	// 임시 저당창 모듈 계산 오류

		Treasure_Double_Change_Fail,	// 추가 리프레쉬 보물선 획득 실패


		// 퀘스트 정보가 유효하지 않습니다.
		Quest_Invalid,

		// 퀘스트 완료가 유효하지 않습니다.
		Quest_Complete_Invalid,

		// 퀘스트 조건 횟수가 충족되지 않습니다.
		Quest_Not_Enough_Condition_Count,

		// 퀘스트가 이미 완료되었습니다.
		Quest_Already_Complete,

		// 건조 구입횟수 정보가 유효하지 않습니다.
		Quest_CoinBuyCount_Invalid,

		// 영웅 레벨업 횟수 정보가 유효하지 않습니다.
		Quest_HeroLevelUpCount_Invalid,


		// 퀘스트 보상 정보가 유효하지 않습니다.
		Quest_Reward_Invalid,

		// 룬 정보가 유효하지 않습니다.
		Rune_Invalid,

		// 룬 각성 정보가 유효하지 않습니다.
		Rune_Awaken_Invalid,

		// 상점 정보가 유효하지 않습니다.
		Store_Invalid,

		// 상점 판매완료 정보가 유효하지 않습니다.
		Store_SoldOut_Invalid,

		// 구매 상품 이벤트를 생성하지 않음
		Store_Event_Not_Create,

		// 상점이 존재함
		Store_Event_Exist,

		// 상점 생성 실패
		Store_Event_Create_Fail,

		// 이미 판매 제품입니다.
		Store_Already_Sell,

		// 깜짝 월정액 상품을 열지 않았음
		Store_Monthly_Not_Open,

		// 전술 스킬 정보가 유효하지 않습니다.
		Tactic_Invalid,

		// delete, update 등을 할때에 고려하면 됩니다. Affected Rows
		Db_Zero_Affected_Rows,

		// 데이터베이스 Select 카운트가 0일 경우
		Db_Zero_Count,

		// 친구 정보
		Friend_Invalid,
		Friend_Invalid_Time,
		Friend_Max_List_From,	// 내 친구 숫자 최대
		Friend_Max_List_To,		// 상대방 친구 숫자 최대
		Friend_Max_Send_Suggest,	// 보낸 친구 요청 숫자 최대
		Friend_Max_Recv_Suggest,	// 받은 친구 요청 숫자 최대
		Friend_Invalid_Nickname,	// 잘못된 닉네임
		DevelopPayload_Invalid,
		Receipt_Invalid, // 구글에 의한 비정상 지급 방지에 의한 Recepit 째기,
		Receipt_Already, // Recepit 해킹방지

	}
}
