/*
 * Keeps a list of timed events in pooled ScheduleInfo objects and reports each one to the
 * registered receivers when it finishes. Add takes an object from the pool and appends it to the
 * list. Update, given the current time in seconds, fires and removes every entry whose completeSec
 * has passed; CompleteEvent does the same at once for all entries of one event type. Removed
 * entries go back to the pool and are marked disabled.
 */
using System;
using System.Collections.Generic;

public class ScheduleInfo : IRelease
{
    public ScheduleEvent eventType;
    public long          startSec;
    public long          completeSec;
    public object        userData;
    public bool          enabled;
    public void Release()
    {
    }
}

public static class ScheduleManager
{
	private static Utility.ObjectPool<ScheduleInfo> POOL = new Utility.ObjectPool<ScheduleInfo>(()=>
	{
	    return new ScheduleInfo();
	});

    private static List<ScheduleInfo>   ScheduleList = new List<ScheduleInfo>();
    private static Action<ScheduleInfo> EventCallback;

    public static void AddEventReceiver(Action<ScheduleInfo> eventReceiver)
    {
        EventCallback += eventReceiver;
    }

    public static void RemoveEventReceiver(Action<ScheduleInfo> eventReceiver)
    {
        EventCallback -= eventReceiver;
    }

    public static ScheduleInfo Add(ScheduleEvent eventType, long startSec, long completeSec, object userData)
    {
        // The returned object goes back to the pool once the entry fires, so a held reference can
        // later describe a different event.
        ScheduleInfo newInfo = POOL.GetObject();
        newInfo.eventType    = eventType;
        newInfo.startSec     = startSec;
        newInfo.completeSec  = completeSec;
        newInfo.userData     = userData;
        newInfo.enabled      = true;
        ScheduleList.Add(newInfo);
        return newInfo;
    }

    /// <summary>
    /// 해당 이벤트가 등록 되어 있는지 확인
    /// </summary>
    /// <param name="eventType"></param>
    /// <returns></returns>
	public static bool IsExist(ScheduleEvent eventType)
	{
		var result = ScheduleList.Find((info) =>
		{
            return info.eventType == eventType;
		});

        return !(null == result);
    }

	public static bool IsExist(ScheduleEvent eventType, object userData)
	{
		var result = ScheduleList.Find((info) =>
		{
			// userData is compared with object ==, which compares references, so two separately
			// boxed equal values do not match.
			return info.eventType == eventType && info.userData == userData;
		});

		return !(null == result);
    }

    public static void Update(long curTotalSec)
    {
        // i advances only when nothing is removed, because RemoveAt shifts the next entry into
        // slot i. An entry with completeSec 100 fires at curTotalSec 101, not at 100.
        for (int i = 0; i < ScheduleList.Count; )
        {
            if (ScheduleList[i].completeSec < curTotalSec)
            {
                EventCallback.Invoke(ScheduleList[i]);
                POOL.PutObject(ScheduleList[i]);
                ScheduleList[i].enabled = false;
                ScheduleList.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
    }

    public static void CompleteEvent(ScheduleEvent eventType)
   {// If completed immediately this event
       for (int i = 0; i < ScheduleList.Count;)
       {
           if (ScheduleList[i].eventType == eventType)
           {
               EventCallback.Invoke(ScheduleList[i]);
               POOL.PutObject(ScheduleList[i]);
               ScheduleList[i].enabled = false;
               ScheduleList.RemoveAt(i);
           }
           else
           {
               ++i;
           }
       }
   }
}
