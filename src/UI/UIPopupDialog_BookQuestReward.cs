/*
 * Shows the first entry of a reward list as an item icon with a count label, and closes on the OK
 * button or when the guide system raises its reward-OK UI event. InitItemInfo stores the list and
 * redraws, and UpdateUI does nothing until a list has been stored. The guide handler is registered
 * against this dialog's game object and removed through that same object, so the add and remove
 * hooks stay paired.
 */
using System.Collections.Generic;
using NetCommon;
using UnityEngine;

namespace UI
{

	/// <summary>
	/// 마스터리퀘스트 보상
	/// </summary>
	[UIDialogPath( DialogResType.Resources, "Dialog/Dlg_PopupQuest/UIPopupDialog_BookQuestReward" )]
	public class UIPopupDialog_BookQuestReward : UIPopupDialog
	{
		#region member
		//========================================================================================================================================
		//			Member
		//========================================================================================================================================

		[SerializeField] private UIWidget_Slot_Item _Sprite_ItemIcon;
		[SerializeField] private UILabel _Label_Count;
		[SerializeField] private UILabel _Label_Message;


		/// <summary>
		/// Set only by InitItemInfo. UpdateUI reads only index 0, so any later entries are not
		/// shown.
		/// </summary>
		private List<ItemInfo> _RewardInfo;
		#endregion

		#region method
		//========================================================================================================================================
		//			Method
		//========================================================================================================================================
		public void InitItemInfo(List<ItemInfo> rewardInfo)
		{
			_RewardInfo = rewardInfo;
			UpdateUI();
		}

		public override void UpdateUI()
		{
			if ( null == _RewardInfo )
				return;

			// The same count goes to the slot widget and to the label, so a count of 5 shows as
			// "X5".
			_Sprite_ItemIcon.InitItemInfo(_RewardInfo[0].ID, _RewardInfo[0].Grade, _RewardInfo[0].Count);
			_Label_Count.text = "X" + _RewardInfo[0].Count.ToString();
		}

		public void OnButton_Ok()
		{
			this.Hide();
		}

		#region Contents Update Delegate
		//========================================================================================================================================
		//			Contents Update Delegate
		//========================================================================================================================================
		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, gameObject, OnEvent_Guide_UIEvent);
		}
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove( gameObject );
		}

		private void OnEvent_Guide_UIEvent(params object[] args)
		{
			// args[0] carries the event as a boxed int, so it is unboxed to int before the enum
			// cast.
			Contents_Guide.GuideUIEvent guideEvent = (Contents_Guide.GuideUIEvent)(int)args[0];
			if (guideEvent == Contents_Guide.GuideUIEvent.UIEvent_4003_OnButton_RewardOk)
			{
				OnButton_Ok();
			}
		}

		#endregion
		#endregion
	}

}
