namespace ExcelData
{
    /// <summary>
    /// Drop table: Item, Grade, RuneDir, Per, Count_Min and Count_Max are parallel arrays sharing
    /// one index.
    /// </summary>
    public class Data_StageItemReward : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// MaxAmount
        /// </summary>
        public int MaxAmount;

        /// <summary>
        /// ItemCount
        /// </summary>
        public int ItemCount;

        /// <summary>
        /// ItemId(Excel Key)
        /// </summary>
        public int[] Item;

        /// <summary>
        /// Grade
        /// </summary>
        public int[] Grade;

        /// <summary>
        /// RuneDir
        /// </summary>
        public int[] RuneDir;

        /// <summary>
        /// Per
        /// </summary>
        public int[] Per;

        /// <summary>
        /// Count_Min
        /// </summary>
        public int[] Count_Min;

        /// <summary>
        /// Count_Max
        /// </summary>
        public int[] Count_Max;

        /// <summary>
        /// 해당 아이템 ID의 개수 중에서 가장 큰 수를 리턴해줍니다.
        /// 사용 이유 : 게임 내에서 마이닝 컨텐츠의 분량을 보여줘야 하기 때문입니다.
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public int GetMaxCount(int itemID)
        {
            // Returns the first match only, so a duplicate item id later in the list is never
            // reached.
            for (int i = 0; i < Item.Length; ++i)
            {
                if (itemID == Item[i])
                    return Count_Max[i];
            }

            // Zero means the item is not listed.
            return 0;
        }


        /// <summary>
        /// 해당 아이템의 등급을 반환해준다
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public int GetGrade(int itemID)
        {
            // Scans the same parallel arrays as GetMaxCount.
            for (int i = 0; i < Item.Length; ++i)
            {
                if (itemID == Item[i])
                    return Grade[i];
            }

            // Zero means the item was not found.
            return 0;
        }
    }
}
