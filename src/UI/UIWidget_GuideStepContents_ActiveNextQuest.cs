using UnityEngine;

using NetCommon;
using NetCommon.Client;
using ExcelData;

namespace UI
{
    public class UIWidget_GuideStepContents_ActiveNextQuest : UIWidget_GuideStepContents
    {
        [SerializeField]
		int _QuestID;

        /// <summary>
        /// Never sets _parentDlg, so this step must not reach Complete; it only runs its functions
        /// and opens the guide popup for _QuestID.
        /// </summary>
        public override void Init(UIWidget_GuideStep parentDlg)
        {
            Execute();

            UIScreen_Popup.Show<UIPopupDialog_Guide>("UIPopupDialog_Guide", false, (dlg) =>
            {
                dlg.Init(_QuestID);
            }); 
        }
    }
}
