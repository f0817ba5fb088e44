/*
 * Loads an explore stage through nested callbacks. It clears triggers and dead units, swaps the
 * background and BGM, loads the background, then creates the ship, then creates heroes and
 * switches to Playing. On the first load (waveCount -1), deck and support heroes are created,
 * their models loaded, the camp camera set, and each hero parented onto a named slot on the ship.
 * The switch to Playing happens even when no heroes are created.
 */
using UnityEngine;
using ExcelData;
using InGame;
using NetCommon;
using System;
using Utility;
using Vector3 = UnityEngine.Vector3;

public class BattleState_Explore_Loading : BattleStateInterface
{
	public BattleState_Explore_Loading(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.Loading; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Explore_Loading] {0}", _Controller.RPGPlayer.DeckID));

		_Controller.RPGPlayer.TriggerManager.RemoveAll();
		_Controller.RPGPlayer.UnitManager.RemoveDeadUnit();
		_Controller.RPGPlayer.BG.DeleteStageBG();
		_Controller.RPGPlayer.PlayBGM(this.BattleInfo.stageData.BGM_SoundID);

		CreateBG(() =>
		{
			CreateShip(()=>
			{
				CreateHeroUnit();
				// Heroes are created inside the ship callback because ShipRepositionHeros needs
				// the ship's hero position transforms.
				_Controller.SwitchState(BattleState.Playing);
			});
		});
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
	}

	void CreateBG(Action onComplete)
	{
		_Controller.RPGPlayer.BG.LoadStageBG(_Controller.RPGPlayer.BattleInfo.stageData.BGData, () =>
		{
			onComplete();
		});
	}

	void CreateHeroUnit()
	{
		if (this.BattleInfo.waveCount == -1)
		{
			UnitFactory.Create_DeckHeroList(_Controller.RPGPlayer);
			UnitFactory.Create_SupportHeroList(_Controller.RPGPlayer);

			_Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Left);
			_Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Left);
			
			_Controller.RPGPlayer.Camera.SetCampModeCamera(Singleton<GameConstData>.Instance.CampfireSetting.CameraPos);

			//배에 히어로 위치로 리포지션
			ShipRepositionHeros(_Controller.RPGPlayer);
		}
	}

	void CreateShip(Action onComplete)
	{
		_Controller.RPGPlayer.TriggerManager.CreateShip(onComplete);
	}

	void ShipRepositionHeros(RPG_Player rpg)
	{
		//배에 히어로 위치로 리포지션
		var heroes = rpg.UnitManager.GetList(TeamType.Left);
		// Two passes number the slots separately, in list order: deck heroes fill Hero1, Hero2 and
		// so on, and support heroes fill Support1, Support2 and so on. For example, the list
		// [deck, support, deck] gives Hero1, Support1, Hero2.
		int posIndex = 1;
		for (int i = 0; i < heroes.Count; i++)
		{
			AUnitBattle hero = heroes[i];
			if (hero.Data.IsSupportTeam)
				continue;

			hero.Move.RecalcLineIndexFromSlotID();
			hero.LoadModel();
			string heroPosName = string.Format("Hero{0}", posIndex++);
			hero.GameObject.transform.parent = rpg.TriggerManager._Ship.GetHeroPosTransform(heroPosName);
			// A zero local position and unit scale put the hero exactly on the slot transform, and
			// its shadow is removed.
			hero.LocalPos = Vector3.zero;
			hero.Scale = Vector3.one;
			hero.Shadow.Destroy();
		}

		posIndex = 1;
		for (int i = 0; i < heroes.Count; i++)
		{
			AUnitBattle hero = heroes[i];
			if (hero.Data.IsSupportTeam == false)
				continue;

			hero.Move.RecalcLineIndexFromSlotID();
			hero.LoadModel();
			string heroPosName = string.Format("Support{0}", posIndex++);
			hero.GameObject.transform.parent = rpg.TriggerManager._Ship.GetHeroPosTransform(heroPosName);
			hero.LocalPos = Vector3.zero;
			hero.Scale = Vector3.one;
			hero.Shadow.Destroy();
		}
	}
}
