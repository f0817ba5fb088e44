/*
 * Tutorial item that waits for two hero heal events. Each button sends a heal request for hero
 * 10001 or 10002, each heal event hides that hero's button, and the second event completes the
 * item.
 */
using UnityEngine;

using UI;
using NetCommon;
using NetCommon.Client;
using Utility;

namespace UI
{
	public class UIWidget_TutorialStepContents_HeroHeal : UIWidget_TutorialStepContents
	{
		[SerializeField]
		private GameObject		_Button_Hero10001;
		[SerializeField]
		private GameObject		_Button_Hero10002;

		private	int	_HealCount = 0;

		protected override void OnAddContentsUpdater ()
		{
			UIContentsUpdater.Add (Contents_Hero.Event.Hero_HpHeal, gameObject, OnEvent_Hero_HpHeal);
		}

		protected override void OnRemoveContentsUpdater ()
		{
			UIContentsUpdater.Remove (gameObject);
		}

		public void OnEvent_Hero_HpHeal(params object[] args)
		{
			// args[0] is expected to be the healed HeroInfo.
			HeroInfo heroInfo = args[0] as HeroInfo;
			// Every heal event is counted, whichever hero it is for, and completion fires only
			// when the count equals 2.
			++_HealCount;
			if (heroInfo.ID == 10001)
			{
				_Button_Hero10001.SetActive(false);
			}
			if (heroInfo.ID == 10002)
			{
				_Button_Hero10002.SetActive(false);
			}

			if(_HealCount == 2)
			{
				Complete();
			}
		}

		public void OnButton_10001()
		{
			C2S_Hero_HpHeal request = new C2S_Hero_HpHeal();
			request.HeroID = 10001;
			Singleton<NetManager>.Instance.SendToGame(request);
		}

		public void OnButton_10002()
		{
			C2S_Hero_HpHeal request = new C2S_Hero_HpHeal();
			request.HeroID = 10002;
			Singleton<NetManager>.Instance.SendToGame(request);
		}
	}
}
