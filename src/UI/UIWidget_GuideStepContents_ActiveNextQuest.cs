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
        /// Sets _parentDlg so Complete can reach the parent guide; it runs its functions
        /// and opens the guide popup for _QuestID.
        /// </summary>
        public override void Init(UIWidget_GuideStep parentDlg)
        {
            _parentDlg = parentDlg;
            Execute();

            UIScreen_Popup.Show<UIPopupDialog_Guide>("UIPopupDialog_Guide", false, (dlg) =>
            {
                dlg.Init(_QuestID);
            }); 
        }
    }
}
