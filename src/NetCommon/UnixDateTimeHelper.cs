using System;

namespace NetCommon
{
	/// <summary>
	/// 서버 시간 (Unix 초). Server times are Unix seconds shifted by the GMT offset in seconds
	/// (DataManager.GMT). The DateTime's Kind is not looked at: its clock reading is taken as is.
	/// </summary>
	public static class UnixDateTimeHelper
	{
		static readonly DateTime _Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static long ToUnixTimeTotalSecond(this DateTime dt, int gmtSeconds)
		{
			return (dt.Ticks - _Epoch.Ticks) / TimeSpan.TicksPerSecond + gmtSeconds;
		}

		public static long ToUnixTimeTotalSecond(DateTime dt)
		{
			return ToUnixTimeTotalSecond(dt, 0);
		}

		// 해당 GMT의 시각
		public static DateTime ToUnixDateTime(DateTime dt, int gmtSeconds)
		{
			return dt.AddSeconds(gmtSeconds);
		}

		// The epoch plus the seconds, in UTC (callers call ToLocalTime).
		public static DateTime FromUnixTime(this long sec)
		{
			return _Epoch.AddSeconds(sec);
		}
	}
}
