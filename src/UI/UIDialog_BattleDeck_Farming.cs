/*
 * Shows the farming state of a deck: time remaining, the ruby price to finish now, and the support
 * heroes. InitDeckInfo gathers the shared farming info, the dungeon play info and the stage row
 * for the deck's dungeon and recent stage, then calls UpdateUI. While farming time remains, a
 * repeating one-second Timer refreshes the countdown and price. When time runs out, it stops
 * itself and calls UpdateUI again to switch to the time-over group. The buttons raise UIEvents
 * that carry the deck info.
 */
namespace UI
{
	using ExcelData;
	using InGame;
	using NetCommon;
	using System;
	using UnityEngine;
	using Utility;
	using Vector3 = UnityEngine.Vector3;

	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_BattleDeck/UIDialog_BattleDeck_Farming")]
	public class UIDialog_BattleDeck_Farming : UIDialogBase
	{
		[SerializeField]
		private GameObject _Group_Farming;

		[SerializeField]
		private GameObject _Group_FarmingTimeOver;

		[SerializeField]
		private UILabel _Label_RemainTime;

		[SerializeField]
		private UILabel _Label_DirectPrice;

		[SerializeField]
		private UILabel _Label_SupportMessage;

		[SerializeField]
		private UIGrid _Grid_HeroSupport;

		[SerializeField]
		private GameObject _Prefab_HeroSupport;

		private DeckInfo _DeckInfo;

		private Hero_InfoList _SupportTeamInfo;

		private IndunInfo _IndunPlayInfo;

		private Data_StageInstanceDungeon _StageIndunData;

		private Data_StageInfo_Farming _StageData;

		private FarmingInfo _FarmingInfo;

		public void InitDeckInfo(DeckInfo deckInfo, Hero_InfoList supportTeamInfo)
		{
			this._FarmingInfo = NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo;
			this._DeckInfo = deckInfo;
			this._SupportTeamInfo = supportTeamInfo;
			this._IndunPlayInfo = NetDataContainer.UserInfo.Indun_InfoList.Find(deckInfo.IndunID);
			this._StageIndunData = DataManager.Data_StageInstanceDungeon.Find(deckInfo.IndunID);
			this._StageData = DataManager.GetStageInfo<Data_StageInfo_Farming>(new TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));
			StageInfo stageInfo = this._IndunPlayInfo.GetStageInfo(deckInfo.RecentStageID, false);
			// The hero prefab is moved under the dialog and hidden, so it is not one of the grid's
			// children and is not shown.
			this._Prefab_HeroSupport.transform.parent = base.transform;
			this._Prefab_HeroSupport.gameObject.SetActive(false);
			this.UpdateUI();
		}

		public override void UpdateUI()
		{
			this.UpdateSupportTeam();
			// This first shows the stage's full time limit and its fixed ruby price. Timer then
			// replaces both each second. TimeSpan prints hh:mm:ss, so 3725 s shows as "01:02:05".
			this._Label_RemainTime.text = TimeSpan.FromSeconds((double)this._StageData.LimitTime).ToString();
			this._Label_DirectPrice.text = this._StageData.DirectComplete_Ruby.ToString();
			this._Label_SupportMessage.text = ((this._SupportTeamInfo == null) ? DataManager.GetString("IDS_inGame_fm_3") : DataManager.GetString("IDS_inGame_fm_2"));
			// The remaining seconds are the expiry Unix time minus the current UTC Unix time,
			// adjusted by DataManager.GMT.
			long farmingTime = this._FarmingInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
			this._Group_Farming.SetActive(farmingTime > 0L);
			this._Group_FarmingTimeOver.SetActive(farmingTime <= 0L);
			if (farmingTime > 0L)
			{
				// The timer is cancelled before it is started, so calling UpdateUI again does not
				// stack repeating timers.
				base.CancelInvoke("Timer");
				base.InvokeRepeating("Timer", 0f, 1f);
			}
		}

		private void Timer()
		{
			long farmingTime = this._FarmingInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
			// Only a negative value stops the timer, so a tick at exactly 0 still shows zero.
			// UpdateUI then sees a value of 0 or less, shows the time-over group and does not
			// restart the timer.
			if (farmingTime < 0L)
			{
				base.CancelInvoke("Timer");
				this.UpdateUI();
				return;
			}
			// The price is worked out again on every tick, so it follows the time left.
			this._Label_DirectPrice.text = PriceChecker.GetFarmingCompletePrice(this._FarmingInfo, this._StageData).ToString("N0");
			this._Label_RemainTime.text = TimeSpan.FromSeconds((double)farmingTime).ToString();
		}

		private void UpdateSupportTeam()
		{
			// The template is moved out first so the clearing loop does not include it.
			// DetachChildren then unparents anything still left under the grid.
			this._Prefab_HeroSupport.transform.parent = base.transform;
			int childCount = this._Grid_HeroSupport.transform.childCount;
			for (int i = 0; i < childCount; i++)
			{
				Entity.Despawn(this._Grid_HeroSupport.transform.GetChild(0));
			}
			this._Grid_HeroSupport.transform.DetachChildren();
			if (this._SupportTeamInfo == null)
			{
				return;
			}
			// The template is activated only while it is cloned, so the spawned copies start
			// active. It is hidden again after the loop.
			this._Prefab_HeroSupport.gameObject.SetActive(true);
			for (int j = 0; j < this._SupportTeamInfo.HeroList.Count; j++)
			{
				GameObject gameObject = Entity.Spawn(this._Prefab_HeroSupport.transform).gameObject;
				UIWidget_Slot_Hero component = gameObject.GetComponent<UIWidget_Slot_Hero>();
				component.transform.parent = this._Grid_HeroSupport.transform;
				component.transform.localScale = Vector3.one;
				component.transform.localPosition = Vector3.zero;
				if (this._SupportTeamInfo == null)
				{
					component.InitEmpty();
				}
				else
				{
					HeroInfo heroInfo = this._SupportTeamInfo.HeroList[j];
					// A null entry in the hero list gets an empty slot, so slot positions match
					// list indexes.
					if (heroInfo == null)
					{
						component.InitEmpty();
					}
					else
					{
						component.Init(heroInfo);
					}
				}
			}
			this._Prefab_HeroSupport.gameObject.SetActive(false);
			// Lays out the children that were just added.
			this._Grid_HeroSupport.Reposition();
		}

		/// <summary>
		/// Adds up the battle power of each hero in the deck. Ids of 0 or less are skipped as empty
		/// slots, and each hero's stats include the inventory items.
		/// </summary>
		private int GetDeckBattlePower()
		{
			int num = 0;
			for (int i = 0; i < this._DeckInfo.HeroIdList.Length; i++)
			{
				if (this._DeckInfo.HeroIdList[i] > 0)
				{
					HeroInfo heroInfo = NetDataContainer.GetHeroInfo(this._DeckInfo.HeroIdList[i]);
					StatArray heroStat = HeroStat.GetHeroStat(heroInfo, NetDataContainer.Item_InfoList, true);
					num += Stat.CalcBattlePower(heroStat);
				}
			}
			return num;
		}

		public void OnButton_DirectComplete()
		{
			// Compares the current time-based price against the ruby balance. When the player
			// cannot afford it, a bubble is shown at the price label and no event is raised.
			if (PriceChecker.GetFarmingCompletePrice(this._FarmingInfo, this._StageData) > NetDataContainer.UserInfo.Ruby)
			{
				this.PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, this._Label_DirectPrice.transform);
				return;
			}
			UIEventCallback.EventCall(UIEvent.DeckFarmingDirectComplete, new object[]
			{
				this._DeckInfo
			});
		}

		public void OnButton_CompleteByTime()
		{
			// Does nothing while farming time remains. The event is raised only once the expiry
			// has passed.
			long num = this._FarmingInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
			if (num > 0L)
			{
				return;
			}
			UIEventCallback.EventCall(UIEvent.DeckFarmingCompleteByTime, new object[]
			{
				this._DeckInfo
			});
		}

		public void OnButton_Cancel()
		{
			UIEventCallback.EventCall(UIEvent.DeckFarmingCancel, new object[]
			{
				this._DeckInfo
			});
		}
	}
}
