namespace NetCommon
{
	//1. 세션서버(Session)
	//ConnectSession 하나만 처리한다. 로컬 디비를 불러오고, 클라이언트 버전을 그대로 돌려준다 (패치 없음)
	public static class LocalLogic_Session
	{
		public static PacketBase Process(HTTP_C2S_PacketBase packet)
		{
			if(packet.packetType == PacketType.ConnectSession)
			{
				// The local DB is read from PlayerPrefs here, at the first request of a run.
				LocalDB.LocalDBManager.Load();

				// The reply carries the client's own version, so the patch step finds the build
				// it already has. Auth URL and key stay empty: the local server needs neither.
				S2C_ConnectSession info = new S2C_ConnectSession();
				info.Version = (int[])packet.Version.Clone();
				info.ErrorCodeEnum = ErrorCode.Success;
				return info;
			}

			return null;
		}
	}
}
