// Stand-in for PathologicalGames.SpawnPoolsDict (PoolManager plug-in), not the real PoolManager.
// A pool whose object was destroyed no longer counts as present.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get { return _pools[poolName]; }
		}

		/// <summary>
		/// Destroyed pools are pruned only here or by Destroy; a real PoolManager pool unregisters
		/// itself when destroyed.
		/// </summary>
		public bool ContainsKey(string poolName)
		{
			SpawnPool pool;
			if (_pools.TryGetValue(poolName, out pool) && pool == null)
				_pools.Remove(poolName);
			return _pools.ContainsKey(poolName);
		}

		public SpawnPool Create(string poolName)
		{
			GameObject owner = new GameObject(poolName + "Pool");
			SpawnPool pool = owner.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			_pools[poolName] = pool;
			return pool;
		}

		public bool Destroy(string poolName)
		{
			SpawnPool pool;
			if (!_pools.TryGetValue(poolName, out pool))
				return false;
			_pools.Remove(poolName);
			if (pool != null)
				Object.Destroy(pool.gameObject);
			return true;
		}
	}
}
