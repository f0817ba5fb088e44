namespace NetCommon
{
    using System;
    using Newtonsoft.Json;

    //! 아레나 플레이 횟수 구매에 대한 응답
	[System.Serializable]
	public class S2C_Arena_BuyPlayCount : HTTP_S2C_PacketBase
	{
		/// <summary>
		/// h is the remaining plays for this week and r is the ruby spent.
		/// </summary>
		public int                  h;
		public int					r;
	    public S2C_Arena_BuyPlayCount() : base(PacketType.Arena_BuyPlayCount)
	    {
            this.ErrorCodeEnum = NetCommon.ErrorCode.Success;
	    }

		/// <summary>
		/// 금주 아레나 플레이 가능 잔여 횟수
		/// </summary>
		[JsonIgnore]
		public int ArenaPlayRemainCount
		{
		    get { return h; }
		    set { h = value; }
		}

		/// <summary>
		/// 아레나 플레이를 위해 소비된 루비 개수
		/// </summary>
		[JsonIgnore]
		public int Ruby
		{
		    get { return r; }
		    set { r = value; }
		}
	}
}
