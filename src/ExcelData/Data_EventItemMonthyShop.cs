/*
 * Holds one row of a monthly shop event, whose start date and duration are stored as strings and
 * parsed again on every call. IsRange converts the given moment, the start and the duration to
 * seconds and tests whether the moment falls inside that window.
 */
using System;
using NetCommon;
namespace ExcelData
{
    public class Data_EventItemMonthyShop : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;
        public string StartDay;
        public string DurationDay;
        public int PackageItemID;
        public string ScreenshotURL;

        public DateTime StartDateTime()
        {
            return DateTime.Parse(StartDay);
        }

        public long StartDateTimeSec()
        {
            return UnixDateTimeHelper.ToUnixTimeTotalSecond(StartDateTime(), 0);
        }

        public TimeSpan DuraionTimeSpan()
        {
            return TimeSpan.Parse(DurationDay);
        }

        public long DuraionTimeSec()
        {
            return (long)Math.Round(DuraionTimeSpan().TotalSeconds);
        }

        /// <summary>
        /// 현재 시점인지 판단합니다.
        /// 현재 시점이면 이벤트 진행중
        /// </summary>
        /// <param name="dateTime"></param>
        public bool IsRange(DateTime dateTime)
        {
            long currentSec = UnixDateTimeHelper.ToUnixTimeTotalSecond(dateTime, 0);
            long startSec = StartDateTimeSec();
            // The window is half-open, so a moment exactly on the end second is outside. A
            // DurationDay of "7.00:00:00" adds 604800 seconds to the start.
            long endSec = startSec + DuraionTimeSec();

            if(startSec <= currentSec && endSec > currentSec)
                return true;

            return false;
        }
    }
}
