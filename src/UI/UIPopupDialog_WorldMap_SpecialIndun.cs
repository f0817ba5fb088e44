/*
 * Extends the world map with a farming countdown. After the base refresh it reads the user's
 * farming expiry time and shows nothing, a completed marker, or a running timer. While the timer
 * runs, UpdateTimer is invoked every second. Once the remaining time goes below zero, UpdateTimer
 * calls UpdateFarmingInfo again, which cancels the repeat and switches to the completed marker.
 */
using System;
using ExcelData;
using NetCommon;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// 월드맵
	/// </summary>
	[UIDialogPath( DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_WorldMap_SpecialIndun" )]
	public class UIPopupDialog_WorldMap_SpecialIndun: UIPopupDialog_WorldMap
	{
		#region member
		//========================================================================================================================================
		//			Member
		//========================================================================================================================================

		[SerializeField] private GameObject _Group_FarmingInfo;		// 농장정보
		[SerializeField] private UILabel _Label_RemainTime;			// 남은시간
		[SerializeField] private GameObject _Group_FarmingComplete;	// 농장컴플리트
		#endregion

		#region UI Overridder
		//========================================================================================================================================
		//			UI Overridder
		//========================================================================================================================================

		public override void UpdateUI()
		{
			base.UpdateUI();
			UpdateFarmingInfo();
		}

		#endregion

		#region Local Method
		//========================================================================================================================================
		//			Local Method
		//========================================================================================================================================

		public void UpdateFarmingInfo()
		{
			// Cancelling first keeps repeated refreshes from stacking several one-second timers.
			CancelInvoke( "UpdateTimer" );

			FarmingInfo farmInfo = NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo;
			// An expiry of 0 or less hides both groups.
			if( 0 >= farmInfo.ExpireTimeSec )
			{
				_Group_FarmingComplete.gameObject.SetActive( false );
				_Group_FarmingInfo.gameObject.SetActive( false );
			}
			else
			{
				// Remaining seconds are the expiry minus the current UTC time in Unix seconds,
				// converted with DataManager.GMT. For example, an expiry of 1000 at time 940
				// leaves 60.
				long end = farmInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond( DateTime.UtcNow, DataManager.GMT );
				if( 0 > end )
				{
					_Group_FarmingComplete.gameObject.SetActive( true );
					_Group_FarmingInfo.gameObject.SetActive( false );
				}
				else
				{
					_Group_FarmingComplete.gameObject.SetActive( false );
					_Group_FarmingInfo.gameObject.SetActive( true );
					// Runs at once, then every second until cancelled.
					InvokeRepeating("UpdateTimer", 0.0f, 1.0f);
				}
			}
		}

		private void UpdateTimer()
		{
			FarmingInfo farmInfo = NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo;
			// Recomputed on every tick in the same way as in UpdateFarmingInfo, so a farming info
			// changed elsewhere is picked up.
			long end = farmInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond( DateTime.UtcNow, DataManager.GMT );
			if( 0 > end )
			{
				UpdateFarmingInfo();
			}

			// 01:34:56
			_Label_RemainTime.text = TimeSpan.FromSeconds(end).ToString();
		}

		#endregion

	}
}
