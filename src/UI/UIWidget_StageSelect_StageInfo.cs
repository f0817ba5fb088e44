/*
 * Displays one stage button: its stage number and one of four sprites, chosen by whether the stage
 * is a boss stage and whether StateChecker reports it locked. Init stores the parent stage-select
 * dialog and the stage row, then redraws. A click hands this widget back to that dialog's
 * OnButton_StageSelected.
 */
using System;
using UnityEngine;
using ExcelData;
using NetCommon;



namespace UI
{

	/// <summary>
	/// 스테이지 번호에 대한 상태를 보여준다.
	/// </summary>
	public class UIWidget_StageSelect_StageInfo : UIWidgetBase
	{
		#region member
		//========================================================================================================================================
		//			Member
		//========================================================================================================================================

		[SerializeField] UISprite _Sprite_Normal;
		[SerializeField] UISprite _Sprite_Normal_Locked;
		[SerializeField] UISprite _Sprite_Boss;
		[SerializeField] UISprite _Sprite_Boss_Locked;
		[SerializeField] UILabel _Label_StageNumber;

		/// <summary>
		/// Set by Init. UpdateUI reads its indun ID, stage ID and stage type.
		/// </summary>
		[NonSerialized] public Data_StageInfo_Normal _StageData;
		private UIPopupDialog_StageSelect _ParentDlg;
		#endregion

		#region method
		//========================================================================================================================================
		//			Method
		//========================================================================================================================================

		public void Init(UIPopupDialog_StageSelect parent, Data_StageInfo_Normal stageData)
		{
			_ParentDlg = parent;
			_StageData = stageData;

			UpdateUI();
		}

		public override void UpdateUI()
		{
			// All four sprites are hidden first, so after the type branch exactly one sprite of
			// the pair for this stage type is visible.
			_Sprite_Normal.gameObject.SetActive(false);
            _Sprite_Normal_Locked.gameObject.SetActive(false);
            _Sprite_Boss.gameObject.SetActive(false);
            _Sprite_Boss_Locked.gameObject.SetActive(false);

			// The lock check uses the stage's own indun and stage IDs, so the locked and unlocked
			// sprites follow StateChecker on every UpdateUI.
			bool isLock = StateChecker.IsStageLock(_StageData.IndunId, _StageData.StageId);
			_Label_StageNumber.text = _StageData.StageId.ToString();

			if (_StageData.StageType == StageType.Boss)
			{
				_Sprite_Boss.gameObject.SetActive(!isLock);
				_Sprite_Boss_Locked.gameObject.SetActive(isLock);
			}
			else
			{
				_Sprite_Normal.gameObject.SetActive(!isLock);
				_Sprite_Normal_Locked.gameObject.SetActive(isLock);
			}
		}

		public void OnButton_Selected()
		{
			_ParentDlg.OnButton_StageSelected( this );
		}
		#endregion
	}

}
