namespace NetCommon.Cheat
{
    /// <summary>
    /// Every command has an explicit value, so reordering or deleting members leaves the other
    /// numbers unchanged. 0 to 22 are all taken, so a new command needs a fresh number, 23 upward.
    /// Reusing a taken number makes two names share one value.
    /// </summary>
    public enum Cheat_SubType
    {
            /// <summary>
        /// 소환사 경험치 셋
        /// </summary>
        Cheat_SubType_SetUserExp = 0,

            /// <summary>
        /// 소환사 경험치 더하기
        /// </summary>
        Cheat_SubType_AddUserExp = 1,

            /// <summary>
        /// 소환사 건조 추가
        /// </summary>
        Cheat_SubType_AddMoney = 2,

            /// <summary>
        /// 소환사 건조 셋
        /// </summary>
        Cheat_SubType_SetMoney = 3,

            /// <summary>
        /// 소환사 건조 빼기
        /// </summary>
        Cheat_SubType_SubtractMoney = 4,

            /// <summary>
        /// 모든 아이템을 추가한다.
        /// </summary>
        Cheat_SubType_AddAllItems = 5,

            /// <summary>
        /// 전체 덱을 오픈시킨다.
        /// </summary>
        Cheat_SubType_AllDecksOpen = 6,

            /// <summary>
        /// 모든 전술스킬을 레벨업 완료 상태로 바꾼다.
        /// </summary>
        Cheat_SubType_TacticLevelUpComplete = 7,

            /// <summary>
        /// 구입 상품 전체 클리어
        /// </summary>
        Cheat_SubType_AllClearStoreSoldOutList = 8,





            /// <summary>
        /// 모든 던전 입장 횟수 적용
        /// </summary>
        Cheat_SubType_AllDungeonsPlayCount = 9,

            /// <summary>
        /// 모든 던전 클리어 횟수 적용
        /// </summary>
        Cheat_SubType_AllDungeonsClearCount = 10,

            /// <summary>
        /// 모든 던전 각 스테이지 입장 횟수 적용
        /// </summary>
        Cheat_SubType_AllDungeonStagesPlayCount = 11,

            /// <summary>
        /// 모든 던전 각 스테이지 클리어 횟수 적용
        /// </summary>
        Cheat_SubType_AllDungeonStagesClearCount = 12,





            /// <summary>
        /// 무료 가챠 초기화
        /// </summary>
        Cheat_SubType_InitLotteryFreeCount = 13,

            /// <summary>
        /// 상점 리프레쉬 초기화
        /// </summary>
        Cheat_SubType_InitStoreRefreshCount = 14,

            /// <summary>
        /// 모든 던전 불타는 클리어 횟수를 채운다.
        /// </summary>
        Cheat_SubType_AllClearDungeonBurning = 15,

            /// <summary>
        /// 모든 던전 불타는 클리어 횟수를 초기화한다.
        /// </summary>
        Cheat_SubType_AllInitDungeonBurning = 16,


            /// <summary>
        /// 우편 더미데이터 삽입
        /// </summary>
        Cheat_SubType_TestMailInsert = 17,



            /// <summary>
        /// 모든 던전 오픈
        /// </summary>
        Cheat_SubType_AllOpenDungeons = 18,

            /// <summary>
        /// 쿨타임이 적용되는 컨텐츠를 바로 초기화
        /// </summary>
        Cheat_SubType_InitDailyContents = 19,


            /// <summary>
        /// 초기화
        /// </summary>
        Cheat_Account_Init = 20,

        /// <summary>
        /// These two continue the run from 20 with no gap, at 21 and 22.
        /// </summary>
        Cheat_HeroLv98 = 21,
        
        Cheat_Hero_Info = 22,



    }
}
