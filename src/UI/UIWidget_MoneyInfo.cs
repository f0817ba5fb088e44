/*
 * Shows the player's stamina as current/maximum, plus coin and ruby balances, all read from the
 * networked user info. UpdateUI copies the values straight to the labels and caches coin and ruby.
 * UpdateChangesEffect compares new balances with those caches; on a gain it starts a coroutine
 * that spawns floating text meshes, tweened upward while fading and scaling, as the label counts
 * up in steps. The stamina maximum comes from the level-up table row for the level derived from
 * experience.
 */
using UnityEngine;
using System.Collections;
using InGame;

namespace UI
{
	public class UIWidget_MoneyInfo : UIWidgetBase 
	{
		[SerializeField]
		UILabel _Label_HpCount;

		[SerializeField]
		UILabel _Label_Coin;

		[SerializeField]
		UILabel _Label_Ruby;

		/// <summary>
		/// Last balances shown; UpdateChangesEffect and the effect methods use them as the start of
		/// a count-up.
		/// </summary>
		int _Coin;
		int _Ruby;

        int _HpMaxCount;

		CoinTextEffectSetting CoinTextEffect_CurrentDeck;
		CoinTextEffectSetting RubyTextEffect_CurrentDeck;

		GameObject _Prefab_Tk2DText_CoinCurrent;
		GameObject _Prefab_Tk2DText_RubyCurrent;

		protected override void OnStartUI()
		{
			CoinTextEffect_CurrentDeck = Utility.Singleton<GameConstData>.Instance.CoinTextEffect_CurrentDeck;
			RubyTextEffect_CurrentDeck = Utility.Singleton<GameConstData>.Instance.RubyTextEffect_CurrentDeck;

			_Prefab_Tk2DText_CoinCurrent = Resources.Load<GameObject>(CoinTextEffect_CurrentDeck.prefabPath);
			_Prefab_Tk2DText_RubyCurrent = Resources.Load<GameObject>(RubyTextEffect_CurrentDeck.prefabPath);

			UpdateUI();
		}

        public void UpdateHpMaxCount()
        {
            if (NetCommon.NetDataContainer.UserInfo == null)
                return;

            int summoerLv = ExcelData.DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);
            ExcelData.Data_LvUpSummoner Data =
               ExcelData.DataManager.Data_LvUpSummoner.Find(summoerLv);
            _HpMaxCount = Data.HpMaxCount;
        }

		protected override void OnDestroyUI()
		{
			base.OnDestroyUI();
		}
		public override void UpdateUI()
		{
            UpdateHpMaxCount();

			if(NetCommon.NetDataContainer.UserInfo == null)
				return;

			_Coin = NetCommon.NetDataContainer.UserInfo.Coin;
			_Ruby = NetCommon.NetDataContainer.UserInfo.Ruby;
			_Label_HpCount.text = string.Format("{0}/{1}",
				NetCommon.NetDataContainer.UserInfo.HpCount.ToString("N0"), 
                _HpMaxCount);
			_Label_Coin.text = NetCommon.NetDataContainer.UserInfo.Coin.ToString("N0");
			_Label_Ruby.text = NetCommon.NetDataContainer.UserInfo.Ruby.ToString("N0");
		}
		public void UpdateChangesEffect()
		{
			_Label_HpCount.text = string.Format("{0}/{1}",
                NetCommon.NetDataContainer.UserInfo.HpCount.ToString("N0"), _HpMaxCount);

			// Only a gain is animated; a loss or no change just sets the label. Example: cached
			// 100 and now 160 starts the count-up; now 80 shows 80 at once.
			if (_Coin < NetCommon.NetDataContainer.UserInfo.Coin)
			{
				CoinEffect();
			}
			else
			{
				_Label_Coin.text = NetCommon.NetDataContainer.UserInfo.Coin.ToString("N0");
			}
			_Coin = NetCommon.NetDataContainer.UserInfo.Coin;

			if (_Ruby < NetCommon.NetDataContainer.UserInfo.Ruby)
			{
				RubyEffect();
			}
			else
			{
				_Label_Ruby.text = NetCommon.NetDataContainer.UserInfo.Ruby.ToString("N0");
			}
			_Ruby = NetCommon.NetDataContainer.UserInfo.Ruby;
		}

		public void CoinEffect()
		{
			if(NetCommon.NetDataContainer.UserInfo == null)
				return;
			
			int coinFrom = _Coin;
			int coinTo = NetCommon.NetDataContainer.UserInfo.Coin;
			// The cache moves to the target before the coroutine starts, so a second call during
			// the animation counts from the new value, not the displayed one.
			_Coin = NetCommon.NetDataContainer.UserInfo.Coin;

			StartCoroutine(textEffect(_Label_Coin, _Prefab_Tk2DText_CoinCurrent,
				coinFrom, coinTo, CoinTextEffect_CurrentDeck));
		}

		public void RubyEffect()
		{
			if(NetCommon.NetDataContainer.UserInfo == null)
				return;
			
			int rubyFrom = _Ruby;
			int rubyTo = NetCommon.NetDataContainer.UserInfo.Ruby;
			_Ruby = NetCommon.NetDataContainer.UserInfo.Ruby;

			StartCoroutine(textEffect(_Label_Ruby, _Prefab_Tk2DText_RubyCurrent,
				rubyFrom, rubyTo, CoinTextEffect_CurrentDeck));
		}

		IEnumerator textEffect(UILabel label, GameObject prefab, int from, 
			int to, CoinTextEffectSetting setting)
		{
			yield return new WaitForSeconds(setting.startDelay);

			// Example: from 100 to 160 with textCount 3 gives change 60 and changeDelta 20, so
			// three "+20" texts spawn and the label shows 120, 140, 160. A drop gives a negative
			// delta whose minus sign comes from the N0 formatting.
			int change = to - from;
			float changeDelta = (float)change / (float)setting.textCount;

			float cur = from;

			string effectLabel = string.Format ("{0}{1}", changeDelta > 0 ? "+" : string.Empty, changeDelta.ToString ("N0"));

			for(int i=0; i<setting.textCount; ++i)
			{
				Transform labelPool = Entity.Spawn(prefab.transform);
				tk2dTextMesh effLabel = labelPool.GetComponent<tk2dTextMesh>();

				Color crFrom = effLabel.color;
				crFrom.a = setting.fontAlphaFrom;

				Color crTo = effLabel.color;
				crTo.a = setting.fontAlphaTo;

				effLabel.gameObject.SetActive(true);
				effLabel.transform.localScale = setting.scaleFrom;
				effLabel.transform.localPosition = label.transform.localPosition;
				effLabel.text = effectLabel;
				effLabel.color = crFrom;

				// set as child
				effLabel.transform.parent = label.transform.parent;

				// Scale and position are set again after reparenting because assigning
				// transform.parent keeps the world transform and so alters the local values set
				// above.
				effLabel.transform.localScale = setting.scaleFrom;
				effLabel.transform.localPosition = label.transform.localPosition;
				

				// run move effect
				var parm1 = new Holoville.HOTween.TweenParms();
				parm1.Prop("localPosition", label.transform.localPosition + setting.moveOffset);
				// When the move tween ends, the spawned text goes back to the Entity pool;
				// labelPool is passed in as the callback's first parameter.
				parm1.OnComplete( (p_callbackData) =>
					{
						Transform effectObject = (p_callbackData.parms[0] as Transform);
						Entity.Despawn(effectObject);
					}, labelPool);
				Holoville.HOTween.HOTween.To(effLabel.transform, 
					setting.moveDuration, 
					parm1);

				// run color & size effect
				var parm2 = new Holoville.HOTween.TweenParms();
				parm2.Prop("color", crTo);
				Holoville.HOTween.HOTween.To(effLabel, 
					setting.fontAlphaDuration, 
					parm2);

				var parm3 = new Holoville.HOTween.TweenParms();
				parm3.Prop("localScale", setting.scaleTo);
				Holoville.HOTween.HOTween.To(effLabel.transform, 
					setting.scaleDuration, 
					parm3);

				cur += changeDelta;
				// Truncates the running float total to an int for display; the UpdateUI after the
				// loop writes the exact balance.
				label.text = ((int)cur).ToString("N0");

				yield return new WaitForSeconds(setting.textInterval);
			}

			// Resets all labels from the current user info, replacing the last stepped value.
			UpdateUI();
		}

		public void OnButton_HpInfoShow()
		{
			UIScreen_Popup.Show<UIPopupDialog_HPRechargeInfo>("UIPopupDialog_HPRechargeInfo",
				false,
				(UIPopupDialog_HPRechargeInfo dlg) =>
				{
					dlg.InitInfo();
				}
			);
		}

		public void OnButton_HpInfoHide()
		{
			UIScreen_Popup.instance.HideChild<UIPopupDialog_HPRechargeInfo>();
		}

		public void OnButton_HpAdd()
		{
			UIScreen_Popup.Show<UIPopupDialog_HPRechargeConfirm>("UIPopupDialog_HPRechargeConfirm",
				false,
				(UIPopupDialog_HPRechargeConfirm dlg) =>
				{
					dlg.InitInfo();
				}
			);
		}
        public void OnButton_CoinAdd()
        {
            // Opens the shop screen first so FindChild can locate it, then jumps to its recharge
            // page.
            UIScreen_Lobby.instance.OnButtonShop();

            UIScreen_Shop shop = UIScreen_Lobby.instance.FindChild<UIScreen_Shop>();

            shop.OnButtonRecharge();
        }
        public void OnButton_RubyAdd()
        {
            UIScreen_Lobby.instance.OnButtonShop();

            UIScreen_Shop shop = UIScreen_Lobby.instance.FindChild<UIScreen_Shop>();

            shop.OnButtonRecharge();
        }
	}
}
