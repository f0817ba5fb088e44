namespace ExcelData
{
    /// <summary>
    /// 티텍틱 스킬
    /// </summary>
    public class Data_SkillTactic : Data_ActiveSkill
    {
        /// <summary>
        /// 자동 시전 시 스킬 발사 방향
        /// </summary>
        public AutoShotTargetType AutoShotStartPos;

        /// <summary>
        /// 스킬 발사 방향으로 보정할 좌우 거리(이동 거리만 존재함)
        /// </summary>
        public float AutoShotStartOffsetX;

        /// <summary>
        /// CastingTime
        /// </summary>
        public float CastingTime;

        /// <summary>
        /// Summons 테이블 decompose - {listId, listId}
        /// </summary>
        public string CreateSummons;

        /// <summary>
        /// 시전 연출
        /// </summary>
        public int CastEffect;

        /// <summary>
        /// 시전 연출 사운드
        /// </summary>
        public int CastSoundEffect;

        /// <summary>
        /// 게임 내에서 숨기고 업적으로 대체
        /// </summary>
        public bool IsHidden;

        /// <summary>
        /// 스킬을 사용하기 위해서 필요한 아이템 ID
        /// </summary>
        public int ItemID;

        /// <summary>
        /// 스킬을 연구하기 위해서 소모되는 아이템 개수
        /// </summary>
        public int ItemCount;
    }
}
