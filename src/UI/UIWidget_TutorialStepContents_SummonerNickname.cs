/*
 * Fills the message label with the string table text for _StringTalbleID, with {0} replaced by the
 * user's nickname, and then runs the base item setup.
 */
using UnityEngine;

using UI;
using NetCommon;
using Utility;
using ExcelData;

namespace UI
{
	public class UIWidget_TutorialStepContents_SummonerNickname : UIWidget_TutorialStepContents
	{
		[SerializeField]
		private UILabel			_Message = null;
		[SerializeField]
		private string			_StringTalbleID = null;
		public override void	Init(UIWidget_TutorialStep parentDlg)
		{
			_Message.text = string.Format(DataManager.GetString(_StringTalbleID), NetDataContainer.UserInfo.NickName);
			base.Init(parentDlg);
		}
	}
}
