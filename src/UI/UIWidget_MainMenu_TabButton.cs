/*
 * Drives one main-menu tab: its selected look, alarm dot, guide alarm and level lock. SetLimitLv
 * compares the summoner level, derived from the player's experience, with the tab's required
 * level. Below that level it shows a lock label; when a tab that was shown locked becomes
 * available, it plays a one-time unlock animation.
 */
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
	public class UIWidget_MainMenu_TabButton : UIWidgetBase 
	{
		[SerializeField]
		UISprite _Sprite_Icon;

		[SerializeField]
		UISprite _Sprite_Selected;

		[SerializeField]
		UISprite _Sprite_Alarm;

		[SerializeField]
		UILabel _Label_Name_Enabled;

		[SerializeField]
		UILabel _Label_Name_Disabled;

		[SerializeField]
		UILabel _Label_Name_LimitLevel;

		[SerializeField]
		Animator _Effect_Unlock;

		[SerializeField]
		GameObject _Group_LimitLevel;

		[SerializeField]
		GameObject _Group_GuideAlarm;

		[SerializeField]
		UIPanel _Panel_Guide_Alarm;

		/// <summary>
		/// Set while the tab is shown locked, so the next SetLimitLv that finds the level reached
		/// plays the unlock animation once instead of hiding the lock at once.
		/// </summary>
		bool isUnlockEffect;

		protected override void OnAwakeUI()
		{
			SetAlarm(false);
			SetSelected(false);
			SetGuideAlarm(false);

			if(null != _Panel_Guide_Alarm)
			{
				_Group_GuideAlarm.transform.parent = _Panel_Guide_Alarm.transform;
			}
		}

		public void SetLimitLv(int lv)
		{
			int summoerLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
			if (summoerLv >= lv)
			{
				_Sprite_Icon.gameObject.SetActive(true);

				if (isUnlockEffect
					&& null != _Effect_Unlock)
				{
					_Effect_Unlock.Play("Effect_Slot_menu_Action_Anim");
					isUnlockEffect = false;
					// The lock group stays up for one second while the animation plays; Invoke
					// finds SetUnlockState by its name string, so renaming that method breaks
					// this.
					Invoke("SetUnlockState", 1f);
				}
				else
				{
					_Group_LimitLevel.SetActive(false);
				}
			}
			else
			{
				_Sprite_Icon.gameObject.SetActive(false);
				isUnlockEffect = true;
				_Group_LimitLevel.SetActive(true);
				_Label_Name_LimitLevel.text = string.Format(DataManager.GetString("IDS_MENU_unlock_1"), lv);

				if (null != _Effect_Unlock)
				{
					_Effect_Unlock.Play("Effect_Slot_menu_Idle_Anim");
				}
			}
		}

		void SetUnlockState()
		{
			_Group_LimitLevel.SetActive(false);
		}

		public void SetSelected(bool s)
		{
			// Disabling the collider on the selected tab stops it from being clicked again.
			collider.enabled = !s;

			_Sprite_Selected.gameObject.SetActive(s);
			_Label_Name_Disabled.gameObject.SetActive(!s);
			_Label_Name_Enabled.gameObject.SetActive(s);
		}

		public void SetAlarm(bool e)
		{
			_Sprite_Alarm.gameObject.SetActive(e);
		}

		public void SetGuideAlarm(bool e)
		{
			if (null != _Group_GuideAlarm)
			{
				_Group_GuideAlarm.gameObject.SetActive(e);
			}
		}

		public bool IsGuideAlarm()
		{
			if (null != _Group_GuideAlarm)
			{
				return _Group_GuideAlarm.activeInHierarchy;
			}

			return false;
		}

		public bool IsSelected()
		{
			return _Label_Name_Enabled.gameObject.activeInHierarchy;
		}
	}
}
