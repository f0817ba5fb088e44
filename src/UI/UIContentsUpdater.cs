/*
 * Keeps a static registry that maps each content-type enum value to a set of GameObjects, each
 * with one callback, and runs those callbacks when that content type is announced. Add registers a
 * receiver. The Remove overloads drop a whole type, one object from every type, or one object from
 * one type. EventCall invokes the callback of each registered GameObject that still exists,
 * passing the given arguments. The registry is shared by all callers for the life of the program.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public static class UIContentsUpdater
    {
        public delegate void CallbackFunction(params object[] args);

        public class FuncObjectList
        {
			public Dictionary<GameObject, CallbackFunction> objList = new Dictionary<GameObject, CallbackFunction>();
        }

        /// <summary>
        /// Keys are boxed enum values, so values from two different enum types never match, even
        /// when their numbers are equal.
        /// </summary>
        static Dictionary<Enum, FuncObjectList> _callbackList = new Dictionary<Enum, FuncObjectList>();

        public static void Add(Enum contentsType, GameObject obj, CallbackFunction callback)
        {
            if (!_callbackList.ContainsKey(contentsType))
            {
                _callbackList.Add(contentsType, new FuncObjectList());
            }

            // Dictionary.Add throws if the same GameObject is already registered for this type, so
            // remove it first to replace its callback.
            _callbackList[contentsType].objList.Add(obj, callback);
        }

        public static void Remove(Enum contentsType)
        {
            if (!_callbackList.ContainsKey(contentsType))
            {
                return;
            }

            _callbackList.Remove(contentsType);
        }

        public static void RemoveAll()
        {
            _callbackList = new Dictionary<Enum, FuncObjectList>();
        }

        public static void Remove(GameObject target)
        {
            IDictionaryEnumerator it = _callbackList.GetEnumerator();
            while (it.MoveNext())
            {
                FuncObjectList data = it.Value as FuncObjectList;
                data.objList.Remove(target);
            }
        }

        public static void Remove(GameObject target, Enum contentsType)
        {
            if (_callbackList.ContainsKey(contentsType))
            {                
                _callbackList[contentsType].objList.Remove(target);
            }
        }

        public static void EventCall(Enum contentsType, params object[] args)
        {
			if(!_callbackList.ContainsKey(contentsType))
			{
                Debug.LogWarning(string.Format("[UIContentsUpdater] Event Receiver Empty : {0} \n", contentsType));
                return;
			}
			
            // Callbacks are copied out before any is invoked, so a callback that adds or removes
            // receivers does not change the dictionary while it is being enumerated.
            List<CallbackFunction> delegateList = new List<CallbackFunction>();

			IDictionaryEnumerator it = _callbackList[contentsType].objList.GetEnumerator();
			while (it.MoveNext())
			{
				// The cast makes this use Unity's equality, so receivers whose GameObject was
				// destroyed are skipped, though their entries stay in the dictionary.
				if ((GameObject)it.Key != null)
				{
					CallbackFunction del = it.Value as CallbackFunction;

                    delegateList.Add(del);
				}
			}

            for (int i = 0; i < delegateList.Count; ++i)
            {
                delegateList[i].Invoke(args);
            }
        }
    }
}
