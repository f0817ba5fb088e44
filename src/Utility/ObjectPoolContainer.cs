namespace Utility
{
	/// <summary>
	/// Pool of objects built by their parameterless constructor. Delete only takes the object
	/// back: the caller releases it, since the pooled types call Delete from their own Release.
	/// </summary>
	public class ObjectPoolContainer<T> where T : class, new()
	{
		private ObjectPool<T> _Pool = new ObjectPool<T>(() => new T());

		public T New()
		{
			return _Pool.GetObject();
		}

		/// <summary>
		/// Null (a failed as-cast) and an object already in the pool are ignored.
		/// </summary>
		public void Delete(T obj)
		{
			_Pool.PutObject(obj);
		}

		public void Release()
		{
			_Pool.Release();
		}
	}
}
