using UnityEngine;
using ExcelData;
using NetCommon;

namespace NetCommon
{
    #region Item_Sell
    /// <summary>
    /// Sells an item. Which fields apply depends on the item type.
    /// </summary>
    [System.Serializable]
    [ServerType(ServerType.Game)]
    public class C2S_Item_Sell : HTTP_C2S_GamePacket
    {
        /// <summary>
        /// Message identity, paired with S2C_Item_Sell.
        /// </summary>
        public C2S_Item_Sell() : base(PacketType.Item_Sell)
        {
        }

        #region Json에서 무시할 프로퍼티 : 껍데기에 있음
        /// <summary>
        /// Ignored by JSON. The keys d, i, t and c are sent.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override System.Type GetS2CType { get { return typeof(S2C_Item_Sell); } }

        /// <summary>
        /// 아이템 시리얼 (ItemType이 Equipment, Hero인 경우에만 값 입력)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public long SN { get { return d; } set { d = value; } }

        /// <summary>
        /// 판매할 아이템의 ID
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ItemID { get { return i; } set { i = value; } }

        /// <summary>
        /// 판매할 아이템의 타입
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ItemType ItemType { get { return t; } set { t = value; } }

        /// <summary>
        /// 아이템 개수(ItemType이 Material Or Etc인 경우에만 값 입력)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ItemCount { get { return c; } set { c = value; } }
        #endregion

        #region 요청 파라미터
        /// <summary>
        /// The serial. It is filled only for Equipment and Hero types and otherwise stays 0.
        /// </summary>
        public long d;       // SN
        public int i;        // ItemID
        /// <summary>
        /// By default the enum is written as its number, so the order of ItemType values matters.
        /// </summary>
        public ExcelData.ItemType t;  // ItemType
        /// <summary>
        /// The count. It is filled only for Material or Etc types and otherwise stays 0.
        /// </summary>
        public int c;        // ItemCount
        #endregion
    }
    #endregion
}
