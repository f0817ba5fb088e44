/*
 * Models an event that runs for a daily time window, but only on dates from StartDay through
 * EndDay. IsRange first checks the date range. It then rebuilds the window for the calendar day of
 * the given moment from Time and Duration, and checks the moment against that window.
 * StartDateTimeSec repeats the same date check and returns the window's start second.
 */
using System;
using NetCommon;
namespace ExcelData
{
    public class Data_EventTimeEvent : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Type
        /// </summary>
        public TimeEventType Type;

        /// <summary>
        /// Value
        /// </summary>
        public int Value;

        /// <summary>
        /// StartDay
        /// </summary>
        public string StartDay;

        /// <summary>
        /// EndDay
        /// </summary>
        public string EndDay;

        /// <summary>
        /// Time
        /// </summary>
        public string Time;

        /// <summary>
        /// Duration
        /// </summary>
        public string Duration;

        /// <summary>
        /// Title
        /// </summary>
        public string Title;

        /// <summary>
        /// Description
        /// </summary>
        public string Description;

        /// <summary>
        /// 시작시간과 종료시간 사이인지 판단합니다.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public bool IsRange(DateTime dateTime)
        {
            long currentSec = UnixDateTimeHelper.ToUnixTimeTotalSecond(dateTime, 0);
            long startDaySec = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.Parse(StartDay), 0);
            // Adds 86399 seconds to EndDay's midnight, so times during EndDay itself fall inside
            // the date range.
            long endDaySec = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.Parse(EndDay), 0) + 86399;

            if(startDaySec <= currentSec && endDaySec > currentSec)
            {
                long startTimeSec = (long)Math.Round(System.TimeSpan.Parse(Time).TotalSeconds);
                long durationSec = (long)Math.Round(System.TimeSpan.Parse(Duration).TotalSeconds);
                // The window starts at midnight of dateTime's own date plus Time. With Time
                // "10:00:00", that is midnight plus 36000 seconds.
                long today = UnixDateTimeHelper.ToUnixTimeTotalSecond(new DateTime(dateTime.Year, dateTime.Month, dateTime.Day), 0) + startTimeSec;
                long endTimeSec = today + durationSec;

                // Only the window that starts on the same calendar day as dateTime counts. With
                // Time "22:00:00" and Duration "04:00:00", a moment at 01:00 the next day returns
                // false, because the start is taken from that next day at 22:00.
                return today <= currentSec && endTimeSec > currentSec;
            }
            
            return false;
        }

        /// <summary>
        /// 시작시간을 반환합니다. 이벤트 시작일이 아니면 0 이 반환됩니다.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public long StartDateTimeSec(DateTime dateTime)
        {
            long currentSec = UnixDateTimeHelper.ToUnixTimeTotalSecond(dateTime, 0);
            long startDaySec = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.Parse(StartDay), 0);
            long endDaySec = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.Parse(EndDay), 0) + 86399;

            if(startDaySec <= currentSec && endDaySec > currentSec)
            {
                long startTimeSec = (long)Math.Round(System.TimeSpan.Parse(Time).TotalSeconds);
                long durationSec = (long)Math.Round(System.TimeSpan.Parse(Duration).TotalSeconds);
                long today = UnixDateTimeHelper.ToUnixTimeTotalSecond(new DateTime(dateTime.Year, dateTime.Month, dateTime.Day), 0) + startTimeSec;
                // Inside the date range, this returns today's window start even if the moment is
                // before or after that window.
                return today;
            }

            // 0 means only that the moment is outside the StartDay to EndDay range.
            return 0;
        }
    }
}
