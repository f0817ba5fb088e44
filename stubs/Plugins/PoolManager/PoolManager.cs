// Stand-in for PathologicalGames.PoolManager (PoolManager plug-in), not the real PoolManager.
namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
}
