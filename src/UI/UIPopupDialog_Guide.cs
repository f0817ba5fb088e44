/*
 * Runs a quest guide dialog that shows only the UIWidget_GuideStep children whose _QuestID matches
 * the quest passed to Init. Steps are gathered once on awake, inactive ones included, and all
 * start hidden. A shown step reports back by sending OnStepComplete, and the dialog then closes.
 */
using UnityEngine;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupGuide/UIPopupDialog_Guide")]
    public class UIPopupDialog_Guide : UIPopupDialog
    {
        UIWidget_GuideStep[] _Step_Group;
        int _curQuestID;      

        protected override void OnAwakeUI()
        {
            _Step_Group = GetComponentsInChildren<UIWidget_GuideStep>(true);
            for (int i = 0; i < _Step_Group.Length; ++i)
            {
                _Step_Group[i].gameObject.SetActive(false);
            }
        }

        public void Init(int questID)
        {
            _curQuestID = questID;
            ChangeStep();
        }

        void ChangeStep()
        {
            int size = _Step_Group.Length;
            for (int i = 0; i < size; i++)
            {
                // Every matching step is activated and initialized, so if several steps share the
                // quest ID, all of them show.
                if (_Step_Group[i]._QuestID == _curQuestID)
                {
                    _Step_Group[i].gameObject.SetActive(true);
                    _Step_Group[i].Init(this);
                }
                else
                {
                    _Step_Group[i].gameObject.SetActive(false);
                }
            }
        }

        public void OnStepComplete(UIWidget_GuideStep step)
        {
            OnButton_Close();
        }      
    }
}
