using System;
using System.Collections.Generic;

namespace Utility
{
	/// <summary>
	/// Pool that builds new objects through the factory it is given. An object handed back twice
	/// is kept once, so it is never given out to two holders.
	/// </summary>
	public class ObjectPool<T> where T : class
	{
		private Func<T> _Factory;
		private Stack<T> _Free = new Stack<T>();
		private HashSet<T> _FreeSet = new HashSet<T>(ReferenceEqualityComparer.Instance);

		public ObjectPool(Func<T> factory)
		{
			_Factory = factory;
		}

		public T GetObject()
		{
			if (_Free.Count == 0)
				return _Factory();

			T obj = _Free.Pop();
			_FreeSet.Remove(obj);
			return obj;
		}

		public void PutObject(T obj)
		{
			if (null == obj || false == _FreeSet.Add(obj))
				return;

			_Free.Push(obj);
		}

		/// <summary>
		/// Drops the free objects; objects still given out are not tracked.
		/// </summary>
		public void Release()
		{
			_Free.Clear();
			_FreeSet.Clear();
		}
	}
}
