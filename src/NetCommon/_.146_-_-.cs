namespace NetCommon
{
	//게임 리뷰를 작성하여 보상을 수령
	[System.Serializable]
	public class S2C_Event_Review : HTTP_S2C_PacketBase
	{
		/// <summary>
		/// This reply carries no payload; the packet type and error code form the whole message.
		/// </summary>
		public S2C_Event_Review() : base(PacketType.Event_Review)
		{
			ErrorCodeEnum = NetCommon.ErrorCode.Success;
		}
	}
}
