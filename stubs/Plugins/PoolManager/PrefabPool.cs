// Stand-in for PathologicalGames.PrefabPool (PoolManager plug-in), not the real PoolManager.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class PrefabPool
	{
		public Transform prefab;
		internal readonly List<Transform> _despawned = new List<Transform>();
		internal int _created;

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}
	}
}
