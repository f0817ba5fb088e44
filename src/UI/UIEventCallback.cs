/*
 * A static, program-wide registry that maps enum values to multicast callbacks. Handlers are added
 * or removed per key, and EventCall runs every handler for a key with that key and the given
 * arguments. Keys from different enum types never collide, because enum equality also compares the
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	public static class UIEventCallback 
	{
		public delegate void CallbackFunction(Enum uiEvent, params object[] args);

		static Dictionary<Enum, CallbackFunction> _callbackList = new Dictionary<Enum, CallbackFunction>();

		public static void Add(Enum contentsType, CallbackFunction callback)
		{
			if (!_callbackList.ContainsKey(contentsType))
			{
				_callbackList.Add(contentsType, null);
			}

			// The entry starts as null; += on null yields the callback itself, and later adds
			// chain onto it.
			_callbackList[contentsType] += callback;
		} 

		public static void Remove(Enum contentsType)
		{
			if (!_callbackList.ContainsKey(contentsType)) return;
			// Drops the key and every callback attached to it.
			_callbackList.Remove(contentsType);
		}

		public static void RemoveAll()
		{
			// Replaces the dictionary rather than clearing it, so no entry survives.
			_callbackList = new Dictionary<Enum, CallbackFunction>();
		}
		
		public static void Remove(Enum contentsType, CallbackFunction callback)
		{
			if (!_callbackList.ContainsKey(contentsType)) return;
			// Removing the last callback leaves the key mapped to null, and EventCall then logs a
			// warning for it.
			_callbackList[contentsType] -= callback;
		}

		public static void EventCall(Enum contentsType, params object[] args)
		{
			if (!_callbackList.ContainsKey(contentsType) || _callbackList[contentsType] == null)
			{
				Debug.LogWarning(string.Format("[UIEventCallback] Cant Find Receiver : {0} \n", contentsType));
				return;
			}
			// The key is passed as the first argument, so one handler can serve several keys.
			_callbackList[contentsType](contentsType, args);
		} 
	}
}
