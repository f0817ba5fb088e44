/*
 * Describes a login event that recurs every day: Time is a time of day and Duration a length, both
 * parsed as TimeSpan strings on each call. IsRange builds that day's start from the passed date's
 * midnight plus Time, adds Duration to get the end, and checks that the moment falls in the
 * half-open window.
 */
using System;
using NetCommon;
namespace ExcelData
{
    public class Data_EventLogin : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;
        public string Time;
        public string Duration;
        public int PackageItemID;
        public string Title;
        public string Description;

        /// <summary>
        /// 현재 시점인지 판단합니다.
        /// 현재 시점이면 이벤트 진행중
        /// </summary>
        /// <param name="dateTime"></param>
        public bool IsRange(DateTime dateTime)
        {
            long currentSec = UnixDateTimeHelper.ToUnixTimeTotalSecond(dateTime, 0);
            long startSec = StartDateTimeSec(dateTime);
            long endSec = EndDateTimeSec(startSec);

            if(startSec <= currentSec && endSec > currentSec)
                return true;

            return false;
        }

        public long StartDateTimeSec(DateTime dateTime)
        {
            int startTime = (int)Math.Round(System.TimeSpan.Parse(Time).TotalSeconds);
            // Only the year, month and day of dateTime are kept. A Time of "09:00:00" therefore
            // gives midnight of that date plus 32400 seconds.
            long startSec = UnixDateTimeHelper.ToUnixTimeTotalSecond(new DateTime(dateTime.Year, dateTime.Month, dateTime.Day).AddSeconds(startTime), 0); 
            return startSec;
        }

        public long EndDateTimeSec(long startDateTimeSec)
        {
            return startDateTimeSec + (long)Math.Round(System.TimeSpan.Parse(Duration).TotalSeconds);
        }

        public long EndDateTimeSec(DateTime dateTime)
        {
            long startSec = StartDateTimeSec(dateTime);
            return startSec + (long)Math.Round(System.TimeSpan.Parse(Duration).TotalSeconds);
        }
    }
}
