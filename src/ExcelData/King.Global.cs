namespace ExcelData
{
    public enum ProjectileType : int
    {
        Direct = 0, //직접타격
        Projectile_Straight = 1, //직선발사
        Projectile_Parabola = 2, //포물선발사
        LinkLine = 3, //연결선
    }

    public enum JobType : int
    {
        SPEED = 1, //速度
        POWER = 2, //攻击
        DEFENCE = 3, //防御
        LUCK = 4, //运
        MAGIC = 5, //魔法
    }

    public enum FriendState : int
    {
        Friend = 0, //好友
        Send_Suggest = 1, //待处理信息
        Receive_Suggest = 2, //申请信息
        Wait_Remove = 3,
    }

    /// <summary>
    /// The values index server-side game settings. They must stay contiguous and match the server
    /// table.
    /// </summary>
    public enum GameSetting : int
    {
        Version = 0, // GameVersion

        Time_GMT = 1, // 초기화 기준이 되는 시작시점 시간.
        Time_System_Clear = 2, // 일 주간 월 분기 정수기반 초기화 타임 (ex 20130401051800)
        Time_ArenaPlayCount_Clear = 3, // 아레나 하루동안 허용되는 기회
        Time_ArenaPlayCooltime = 4, // 아레나 쿨타임
        Time_ArenaRevengeCool = 5, // 복수 쿨타임
        Time_ArenaRankingRewardExpiration = 6, // 보상 만료시간
        Time_Treasure_FreeCool = 7, // 보물상자 무료 쿨타임
        Time_NormalShop_RefreshInterval = 8, // 일반 상점 갱신시간.
        Time_CampEventShop_Duration = 9, // 캠프 이벤트샵 유지시간.
        Time_Mail_ReadRemove = 10, // 읽은 메일 삭제
        Time_Mail_UnreadRemove = 11, // 전송된 메일 삭제
        Time_HpRechargeCool = 12, // HP 회복
        Time_Attendance_Clear = 13, // 연속 출석 정기 초기화
        Time_Friend_Adjustment = 14, // 예약된 친구신청 해제시간
        Time_Friend_Adjustment_Protection = 15, // 친구신청 해제시간 보호주기.
        Time_Friend_No_Reply_Request_Remove = 16, // 무답장 신청 해제시간 (일정기간 답장이 없으면 자동 취소)
        DailyGive_FreeNormalTreasure = 17, // 보물상자 무료 허용횟수
        DailyGive_FreeAdvancedTreasure = 18, // 보물상자 무료 허용횟수
        Chance_CampEventShop = 19, // 캠프 이벤트 상점에 등장하는 이벤트 확률.
        Max_MailCount = 20, // 우편함 보관함
        Max_HellModeDailyBuyCount = 21, // 지옥모드 추가 구매허용횟수
        RuneAwaken_Percentage = 22, // 각성 확률
        RuneAwaken_Ability = 23, // 각성 옵션 가중치
        RuneAwaken_BonusPercentage = 24, // 각성 개방 확률
        RuneAwaken_BonusAbility = 25, // 각성 개방 옵션 가중치
        Unlock_Warehouse = 26, // 창고 해금조건
        Unlock_Treasure = 27, // 보물상자 해금조건
        Unlock_Shop = 28, // 상점 해금조건
        Unlock_Mission = 29, // 퀘스트 해금조건
        Unlock_HiddenTactic = 30, // 전법 강화 해금조건
        Unlock_HellMode = 31, // 지옥모드 해금조건
        EquipmentPromotion_Count = 32, // 장비 승급에 필요한 일반문장 수
        Event_ReviewSummonerLevel = 33, // 리뷰 이벤트 보상 수령 가능 소환사 레벨
        Event_SaleItemMaxBuyCount = 34, // 할인 아이템 최대 구매 가능 갯수.
        HiddenTactic_List = 35, // 비장의 수 탭 구성을 위한 리스트
        Recommendation_Friend_Exp_Percentage = 36, // 친구소환 경험치 보너스 (%)
        Max_Recommendation_Friend_Count = 37, // 추천 친구 리스트의 최대 갯수
        Max_FriendList_Count = 38, // 내 최대 친구 수
        Max_Friend_Send_Suggest_Count = 39, // 친구 신청 갯수 초과
        /// <summary>
        /// Count sentinel. Valid indices are 0 to 39.
        /// </summary>
        Max = 40, // Never Use this value fot index! It's just MAX value for check!!
    }

    /// <summary>
    /// The numeric values are stored and synced, so do not reorder them.
    /// </summary>
    public enum Language : int
    {
        kr = 0, // 한국어
        us = 1, // 영어
        jp = 2, // 일본어
        ch = 3, // 중국어
    }

    public enum MonsterType : int
    {
        Normal = 0, // 일반 몬스터
        Boss = 1, // 보스 몬스터
        Tutorial = 2, // 튜토리얼 전용
    }

    public enum BookType : int
    {
        HeroBook = 0, // 영웅도감
        TacticBook = 1, // 전법 도감
    }

    public enum AutoShotTargetType : int
    {
        Random_Ally = 0,
        Near_Ally = 1,
        Far_Ally = 2,
        Random_Enemy = 3,
        Near_Enemy = 4,
        Far_Enemy = 5,
    }

    public enum DamageType : int
    {
        Physical = 0,
        Magical = 1,
        TrueDamage = 2,
    }

    public enum ImmunStateType : int
    {
        DeBuff = 0, //마이너스 효과 면역
        Buff = 1, //버프 효과 면역
        Heal = 2, //회복 면역
        Knockback = 3, //밀려남 면역
        TeleportSwitch = 4, //이동관련 면역
        ChangeModel = 5, //모델변경 면역
        /// <summary>
        /// Values 6 to 8 follow DamageType order: Physical, Magical, TrueDamage.
        /// </summary>
        PhysicDamage = 6, //물리


        MagicDamage = 7, //마법
        TrueDamage = 8, // 순수
    }

    public enum BuffStateType : int
    {
        None = 0, // 없음
        Restraint = 1, // 속박
        Stun = 2, // 기절
        AirBorne = 3, // 에어본 (공중에 뜸)
        Silence = 4, // 침묵
        BossAurora = 5, // 보스 오라 (캐스팅 보호+강제어그로)
        PhysicImmune = 6, // 물리타격면역 - 초가
        MagicImmune = 7, // 마법타격면역 - 초마
        Invincible = 8, // 무적
        Confuse = 9, // 혼란
        Terror = 10, // 공포
        Provoke = 11, // 도발
    }

    public enum PriceType : int
    {
        Free = 0, // 무료
        Coin = 1, // 골드가격
        Ruby = 2, // 루비가격
        AdvancedHammer = 3, // 고급뽑기 가격
        NormalHammer = 4, // 일반뽑기 가격
        Hp = 5, // hp가격
        Cash = 6, // 캐쉬.(payprice)
        GarbageHammer = 7, // 재활용 뽑기 가격
        /// <summary>
        /// Sentinel marking an undefined price, not a real currency.
        /// </summary>
        MAX = 8, // 가격이 최대치(정의되지 않은 값)
    }

    public enum PriceConfig : int
    {
        Character_DirectRegen = 0, // 영웅 즉시 재탄생 (PriceType)
        RuneTable_Pop = 1, // 문장 뽑기 3회 기본 가격 (PriceType)
        Equipment_Promotion = 2, // 장비 승급 가격 (PriceType), 직전 강화에서 획득한 골드.
        ReviewEvent_Reward = 3, // 리뷰 이벤트 보상 (PriceType)
        HellModeDailyBuy_Price = 4, // 지옥모드 던전 하루 추가 구매 비용 (PriceType[Ruby])
    }

    public enum DungeonType : int
    {
        Normal = 0, // 일반전.
        Arena = 1, // 아레나.
        Mining = 2, // 광물채굴.
        Farming = 3, // 하드캐리.
        Training = 4, // 수행지혜.
        Boss = 5, // 보스전투.
        Hero = 6, // 특정 전투
        /// <summary>
        /// Kept so that the numbering lines up with the server.
        /// </summary>
        Arcade = 7, // 아케이드 (C# 에서 사용되지 않습니다)
        Tutorial = 8, // 튜토리얼 던전 전투
        /// <summary>
        /// Count sentinel, not a dungeon.
        /// </summary>
        Max = 9, // MAX 값.
    }

    public enum ItemType : int
    {
        HeroFragment = 0, // 용사조각
        TacticFragment = 1, // 전법조각
        AwakenRune = 2, // 각성 문장
        EquipEnchant = 3, // 장비 강화
    }

    public enum AnchorType : int
    {
        Center = 0, //정중앙
        Bottom = 1, //아래
        Top = 2, //위
        Left = 3, //왼쪽
        Right = 4, //오른쪽
    }

    public enum KnockbackDirectionType : int
    {
        PushFromCaster = 0,        //시전자 기준 밀치기
        PullFromCaster = 1,        //시전자 기준 끌당기기
        PushFromProjectile = 2,    //투사체 기준 밀치기
        PullFromProjectile = 3     //투사체 기준 끌당기기
    }
}
