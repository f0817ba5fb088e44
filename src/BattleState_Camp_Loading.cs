/*
 * Loads the camp scene as a chain of callbacks. It clears triggers and dead right-team units,
 * drops the old background, plays the campfire BGM, then loads the camp background and sets up the
 * camera, then creates the campfire. If the deck named in createInfo exists, its heroes are
 * spawned before Playing starts. The event shop flag passed to the campfire is true while the
 * user's event shop expiry lies in the future. Without a matching deck, the campfire plays its
 * initial animation and Playing starts at once with no heroes.
 */
using UnityEngine;
using System.Collections;
using ExcelData;
using InGame;
using NetCommon;
using System;
using Utility;

public class BattleState_Camp_Loading : BattleStateInterface
{
	public BattleState_Camp_Loading(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.Loading; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Camp_Loading] {0}", _Controller.RPGPlayer.DeckID));

		_Controller.RPGPlayer.TriggerManager.RemoveAll();
		_Controller.RPGPlayer.UnitManager.RemoveDeadUnit(TeamType.Right);
		_Controller.RPGPlayer.BG.DeleteStageBG();
		_Controller.RPGPlayer.PlayBGM(Singleton<GameConstData>.Instance.CampfireSetting.BGM);

		// The CreateBG coroutine only starts the load. OnCompleteLoadBG runs from the background's
		// load callback, not when the coroutine finishes.
		Singleton<GameManagerInterface>.Instance.StartCoroutine(CreateBG(OnCompleteLoadBG));
	}

	void OnCompleteLoadBG()
	{
		// Both values are Unix seconds. For example, expiry 1000 and now 900 gives true, and
		// expiry equal to now gives false.
		long now = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
		bool evenShop = NetDataContainer.UserInfo.Shop_EventShopExpireTimeSec > now;

		Singleton<GameManagerInterface>.Instance.StartCoroutine(CreateCampfire(evenShop, OnCompleteLoadCampfire));
	}

	void OnCompleteLoadCampfire()
	{
		Deck_InfoList deckInfoList = NetDataContainer.Deck_InfoList;
		DeckInfo deckInfo = deckInfoList.Find(_Controller.RPGPlayer.BattleInfo.createInfo.deckID);
		if (deckInfo != null)
		{
			// The campfire is hidden while heroes spawn, and CreateHeroUnit shows it again once
			// they are placed.
			_Controller.RPGPlayer.TriggerManager._Campfire.GameObject.SetActive(false);
			Singleton<GameManagerInterface>.Instance.StartCoroutine(CreateHeroUnit());
		}
		else
		{
			_Controller.RPGPlayer.TriggerManager._Campfire.SetInitAnimation();

			_Controller.SwitchState(BattleState.Playing);
		}
	}
	

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
	}

	IEnumerator CreateBG(Action onComplete)
	{
		string bgPath = _Controller.RPGPlayer.BattleInfo.stageData.BGDataCamp;
		_Controller.RPGPlayer.BG.LoadStageBG(bgPath, () =>
		{
			_Controller.RPGPlayer.Camera.Init();
			_Controller.RPGPlayer.Camera.SetCampModeCamera(Singleton<GameConstData>.Instance.CampfireSetting.CameraPos);
			onComplete();
		});

		yield return 0;
	}

	IEnumerator CreateCampfire(bool evenShop, Action onComplete)
	{
		_Controller.RPGPlayer.TriggerManager.CreateCampfire(evenShop, onComplete);

		yield return 0;
	}

	IEnumerator CreateHeroUnit()
	{
		Deck_InfoList heroDeckListData = NetDataContainer.Deck_InfoList;
		DeckInfo deckInfo = heroDeckListData.Find(_Controller.RPGPlayer.BattleInfo.createInfo.deckID);
		if (deckInfo == null)
			yield break;

		// Waits a random 0.1 to 0.3 seconds before spawning.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.3f));

		int[] heroSlot = deckInfo.HeroIdList;
		int slot = 0;
		// Slot indexes are kept as they are, so empty slots (IDs of zero or less) are skipped
		// without shifting later heroes. For example, IDs {5, 0, 7} create heroes for slots 0 and
		// 2.
		for (; slot < deckInfo.HeroIdList.Length; slot++)
		{
			if (deckInfo.HeroIdList[slot] <= 0)
				continue;

			UnitFactory.Create_CampDeckHero(slot, _Controller.RPGPlayer);
		}

		_Controller.RPGPlayer.TriggerManager._Campfire.GameObject.SetActive(true);
		_Controller.RPGPlayer.TriggerManager._Campfire.SetInitAnimation();

		// Repositioning runs only after every hero exists and the campfire is visible again.
		BattleUtil.CampRepositionHeros(_Controller.RPGPlayer);

		_Controller.SwitchState(BattleState.Playing);
	}
}
