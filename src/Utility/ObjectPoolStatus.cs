using System.Collections;
using System.Reflection;
using System.Text;

namespace Utility
{
	/// <summary>
	/// Text for the system info window: each pool of ObjectPoolCollection with the number of free
	/// objects it holds.
	/// </summary>
	public static class ObjectPoolStatus
	{
		const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

		public static new string ToString()
		{
			StringBuilder text = new StringBuilder();
			foreach (FieldInfo field in typeof(ObjectPoolCollection).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				object container = field.GetValue(null);
				object pool = container.GetType().GetField("_Pool", Private).GetValue(container);
				ICollection free = pool.GetType().GetField("_Free", Private).GetValue(pool) as ICollection;
				text.AppendFormat("{0} : {1}\n", field.Name, free.Count);
			}
			return text.ToString();
		}
	}
}
