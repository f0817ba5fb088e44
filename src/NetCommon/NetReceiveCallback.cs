using System.Collections.Generic;

namespace NetCommon
{
	/// <summary>
	/// 패킷 수신 콜백 목록. NetManager calls Call for every reply, after NetDataContainer.SetData.
	/// </summary>
	public static class NetReceiveCallback
	{
		public delegate void OnReceiveCallback(PacketBase packet);

		static List<OnReceiveCallback> _CallbackList = new List<OnReceiveCallback>();

		public static void AddReceiveCallback(OnReceiveCallback callback)
		{
			_CallbackList.Add(callback);
		}

		// A callback that was never added is ignored.
		public static void RemoveReceiveCallback(OnReceiveCallback callback)
		{
			_CallbackList.Remove(callback);
		}

		/// <summary>
		/// Runs over a copy, because handlers add and remove callbacks (dialogs open and close)
		/// while it runs; a callback removed meanwhile is skipped.
		/// </summary>
		public static void Call(PacketBase packet)
		{
			foreach (OnReceiveCallback callback in _CallbackList.ToArray())
			{
				if (_CallbackList.Contains(callback))
				{
					callback(packet);
				}
			}
		}
	}
}
