// Stand-in for PathologicalGames.SpawnPool (PoolManager plug-in), not the real PoolManager.
// Spawn reuses a despawned copy of the prefab or instantiates a new one under the pool;
// Despawn deactivates the instance and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<Transform> _spawned = new List<Transform>();
		readonly List<PrefabPool> _prefabPools = new List<PrefabPool>();
		readonly Dictionary<Transform, PrefabPool> _owners = new Dictionary<Transform, PrefabPool>();

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			_prefabPools.Add(prefabPool);
		}

		public Transform Spawn(Transform prefab)
		{
			PrefabPool prefabPool = _prefabPools.Find(p => p.prefab == prefab);
			if (prefabPool == null)
			{
				prefabPool = new PrefabPool(prefab);
				_prefabPools.Add(prefabPool);
			}
			return Spawn(prefabPool);
		}

		public Transform Spawn(string prefabName)
		{
			PrefabPool prefabPool = _prefabPools.Find(p => p.prefab != null && p.prefab.name == prefabName);
			if (prefabPool == null)
			{
				Debug.LogError(string.Format("SpawnPool {0}: no prefab named {1}", poolName, prefabName));
				return null;
			}
			return Spawn(prefabPool);
		}

		/// <summary>
		/// Nothing here caps how many copies a prefab gets or culls surplus despawned ones, while
		/// PoolManager's PrefabPool can limit instances and cull them.
		/// </summary>
		Transform Spawn(PrefabPool prefabPool)
		{
			prefabPool._despawned.RemoveAll(t => t == null);
			Transform inst;
			if (prefabPool._despawned.Count > 0)
			{
				inst = prefabPool._despawned[0];
				prefabPool._despawned.RemoveAt(0);
			}
			else
			{
				inst = Instantiate(prefabPool.prefab.gameObject).transform;
				inst.name = prefabPool.prefab.name + (++prefabPool._created).ToString("000");
				_owners[inst] = prefabPool;
			}
			inst.parent = transform;
			_spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance, Transform parent)
		{
			if (!_spawned.Remove(instance))
			{
				Debug.LogWarning(string.Format("SpawnPool {0}: {1} was not spawned by this pool", poolName, instance.name));
				return;
			}
			instance.gameObject.SetActive(false);
			instance.parent = parent;
			_owners[instance]._despawned.Add(instance);
		}

		public void DespawnAll()
		{
			foreach (Transform instance in _spawned.ToArray())
				Despawn(instance, transform);
		}
	}
}
