namespace ExcelData
{
    /// <summary>
    /// Shop definition; RefreshPrice and ShopItemList stay raw text and are decoded by whoever
    /// reads them.
    /// </summary>
    public class Data_ShopInfo : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// ShopType
        /// </summary>
        public ShopType ShopType;

        /// <summary>
        /// Name
        /// </summary>
        public string Name;

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc;

        /// <summary>
        /// RefreshPriceType
        /// </summary>
        public PriceType RefreshPriceType;

        /// <summary>
        /// Level 별로 2차원으로 구성해줄 수도 있다.
        /// [[{priceType, count, itemid, itemcount},...], [{priceType, count, itemid, itemcount},...]]
        /// 레벨 별 상점 리스트를 보여주고 싶다면 이 방법으로 구성하면 될것
        /// </summary>
        public string RefreshPrice;

        /// <summary>
        /// Shop_Item 테이블에서 decompose - {listId, listId}
        /// </summary>
        public string ShopItemList;
    }
}
