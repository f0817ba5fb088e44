namespace ExcelData
{
    /// <summary>
    /// Hero unit data; Skill and Equip list ids, and StartReincarnation and StartAwake give the
    /// starting steps.
    /// </summary>
    public class Data_UnitHero : Data_UnitBase
    {
        /// <summary>
        /// 최초 환생 클래스를 판단합니다.
        /// </summary>
        public int StartReincarnation;

        /// <summary>
        /// 최초 각성 단계를 판단합니다.
        /// </summary>
        public int StartAwake;

        /// <summary>
        /// 스킬
        /// </summary>
        public int[] Skill;

        /// <summary>
        /// 장비
        /// </summary>
        public int[] Equip;

        /// <summary>
        /// 게임 내에서 숨기고 업적으로 대체
        /// </summary>
        public bool IsHidden;

        /// <summary>
        /// Tooltip
        /// </summary>
        public int Tooltip;

        /// <summary>
        /// 영웅 변경 시점에 하는 말풍선용 대사
        /// </summary>
        public string Talk_HeroChange;

        /// <summary>
        ///
        /// 덱잠금 해제를 위한 아이템 동작을 수행하기 위해 사용됩니다.
        /// 조각 아이템 ID
        /// 0  : 아이템 Id 없이 보상만 보여짐
        /// -1 : 덱 조각은 팔지 않고만 보여짐
        ///
        /// </summary>
        public int ItemId;

        /// <summary>
        /// 덱잠금 해제를 위한 아이템 동작을 수행하기 위해 사용됩니다.
        /// 조각 아이템 수량(만약 공급된다면)
        /// 그 외의 데이터는 6자리 형태로 클라이언트 내부 로직에서 처리한다.
        /// 100000 : 100%
        /// 실질적으로 환생 슬롯 잠금 해제 후 조각/최초소환되는 조각/조각 판매 등등을 수행하기 위해 쓰여짐
        /// 
        /// </summary>
        public int ItemCount;
    }
}
