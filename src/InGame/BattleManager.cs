using UnityEngine;

namespace InGame
{
	/// <summary>
	/// Holds the battle record of one RPG_Player and its random source.
	/// </summary>
	public class BattleManager : RPGController, IInitialize
	{
		private BattleInfo _BattleInfo = new BattleInfo();
		private BattleRandom _BattleRandom = new BattleRandom();

		public BattleInfo BattleInfo { get { return _BattleInfo; } }
		public BattleRandom BattleRandom { get { return _BattleRandom; } }

		public BattleManager(RPG_Player player) : base(player)
		{
		}

		/// <summary>
		/// Called before the other controllers' Init, which read the stage data.
		/// </summary>
		public void SetCreateInfo(BattleInfo.CreateInfo createInfo)
		{
			_BattleInfo.Set(createInfo);
		}

		public void Init()
		{
			_BattleRandom.Init(_BattleInfo.createInfo.randomSeed);
		}

		public override void UpdateEx(float deltaTime)
		{
		}
	}
}
