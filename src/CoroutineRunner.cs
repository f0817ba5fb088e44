/*
 * Runs IEnumerator coroutines by hand. Add stores each one under a string key and advances it once
 * right away, and the owner must call UnityUpdate from each Unity update phase, passing the
 * matching type. On each call, pausing everything skips the whole pass and entries paused one by
 * one are skipped. An entry whose Current is an AYieldInstruction is asked, through that phase's
 * hook, whether it still waits; otherwise it moves on, and finished entries are dropped after the
 * loop. Keys need not be unique, so Pause, Resume and RemoveAll(key) act on every entry with that
 * key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

//: 코루틴 실행기

public class CoroutineRunner
{
    /// <summary>
    /// Unity 스크립트 갱신주기
    /// </summary>
    public enum UnityUpdateType
    {
        Update,
        FixedUpdate,
        LateUpdate,
        EndOfFrame,
    }

   private bool pauseState = false;
   private List<EnumeratorInfo> enumlist = new List<EnumeratorInfo>();

   /// <summary>
   /// The default key is whatever the enumerator's ToString returns, so a coroutine added without a
   /// key can only be paused, resumed or removed by that string.
   /// </summary>
   private static string CreateKey(IEnumerator en)
    {
        return en.ToString();
    }

   public void Add(IEnumerator _enumerable)
   {
       string key = CreateKey(_enumerable);
        enumlist.Add(new EnumeratorInfo(key, _enumerable));
        // The first MoveNext runs the body up to its first yield at once, so Current already holds
        // the first yielded value when UnityUpdate inspects it.
        _enumerable.MoveNext();
   }

   public void Add(string _key, IEnumerator _enumerable)
   {
        enumlist.Add(new EnumeratorInfo(_key, _enumerable));
        _enumerable.MoveNext();
   }
   public void Remove(EnumeratorInfo _enum)
   {
    enumlist.Remove(_enum);
        
   }

    public void RemoveAll(string _key)
    {
        // The index only advances when nothing was removed, because removing shifts the next entry
        // into slot i.
        int i = 0;
        while (i < enumlist.Count)
        {
            if (enumlist[i].key == _key)
                enumlist.Remove(enumlist[i]);
            else
                i++;
        }
    }

    /// <summary>
    /// 키로 동작중인 코루틴엔 사용 정지
    /// </summary>
    /// <param name="_key"></param>
    public void Pause(string _key)
    {
        // find returns a new list, but its entries are the same objects held in enumlist, so
        // setting isRunning here changes the stored entries.
        List<EnumeratorInfo> en = find(_key);
        for (int i = 0; i < en.Count; i++)
            en[i].isRunning = false;
    }

    /// <summary>
    /// 키로 정지중인 코루틴 동작
    /// </summary>
    /// <param name="_key"></param>
    public void Resume(string _key)
    {
        List<EnumeratorInfo> en = find(_key);
        for (int i = 0; i < en.Count; i++)
            en[i].isRunning = true;
    }

    /// <summary>
    /// 모든 코루틴 동작 정지
    /// </summary>
    public void PauseAll()
    {
        // Only the shared flag changes, not each entry's isRunning, so ResumeAll brings back the
        // per-key pauses exactly as they were.
        pauseState = true;
  }

    /// <summary>
    /// 멈춰있던 코루틴 동작
    /// </summary>
    public void ResumeAll()
    {
        pauseState = false;
    }

    public void RemoveAll()
   {
        enumlist.Clear();
  }

    private List<EnumeratorInfo> find(string _key)
    {
        List<EnumeratorInfo> temp = new List<EnumeratorInfo>();
        for (int i = 0; i < enumlist.Count; i++)
            if (enumlist[i].key == _key)
                temp.Add(enumlist[i]);
        return temp;
    }

    public void UnityUpdate(UnityUpdateType type, float deltaSecond)
   {
        if (pauseState) return;
        // Finished entries are collected here and removed after the loop, so enumlist is not
        // changed while it is being indexed.
        List<EnumeratorInfo> tempList = new List<EnumeratorInfo>();
        for (int i = 0; i < enumlist.Count; i++)
        {
            // A null entry ends the pass, and entries after it are not updated on this call.
            if (enumlist[i] == null)
                break;
            if(!enumlist[i].isRunning)
                continue;

            // A hook returning true means "keep waiting in this phase". For example,
            // XWaitForFixedUpdate returns true from Unity_Update and false from
            // Unity_Fixed_Update, so its coroutine resumes only in a FixedUpdate pass. Any other
            // Current, null included, lets the enumerator advance on every UnityUpdate call,
            // whatever phase the call comes from.
            if (enumlist[i].enumerable.Current is AYieldInstruction)
            {
                AYieldInstruction yieldInstruction = enumlist[i].enumerable.Current as AYieldInstruction;
                bool enabled = false;
                switch (type)
                {
                    case UnityUpdateType.Update:
                        enabled = yieldInstruction.Unity_Update();
                        break;
                    case UnityUpdateType.FixedUpdate:
                        enabled = yieldInstruction.Unity_Fixed_Update();
                        break;
                    case UnityUpdateType.LateUpdate:
                        enabled = yieldInstruction.Unity_Late_Update();
                        break;
                    case UnityUpdateType.EndOfFrame:
                        enabled = yieldInstruction.Unity_EndOfFrame();
                        break;
                }
                
                if (enabled)
                    continue;
            }
            // MoveNext returning false means the coroutine body has ended.
            if (!enumlist[i].enumerable.MoveNext())
                tempList.Add( enumlist[i]);
        }
        for (int i = 0; i < tempList.Count; i++)
            Remove(tempList[i]);
    }

    /// <summary>
    /// 코루틴 실행기의 정보를 문자열로 반환합니다.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        StringBuilder result = new StringBuilder();

        result.Append("[CoroutineRunner] info \n");

        result.Append(string.Format("\t\tcount : {0}\n", enumlist.Count));
        result.Append(string.Format("\t\tstate : {0}\n",pauseState ? "pause" : "running"));

        int runningCount = 0;
        int pauseCount = 0;

        // running and paused count per-entry isRunning only, apart from the runner-wide pause
        // shown in state.
        foreach(EnumeratorInfo enumInfo in enumlist)
        {
            if(enumInfo.isRunning)
            {
                runningCount += 1;
            }
            else
            {
                pauseCount += 1;
            }
        }
        result.Append(string.Format("\t\trunning : {0}\n", runningCount.ToString()));
        result.Append(string.Format("\t\tpaused : {0}\n", pauseCount.ToString()));

        return result.ToString();
    }

    //: 코루틴 구동에 필요한 데이터를 가짐
    public class EnumeratorInfo
    {
        public IEnumerator enumerable;
        public bool isRunning;
        public string key = string.Empty;

        public EnumeratorInfo(string key, IEnumerator enumerable)
        {
            // New entries start running, even while the whole runner is paused.
            this.isRunning = true;
            this.key = key;
            this.enumerable = enumerable;
        }
    }
}
