/*
 * Steps through a sequence of UIWidget_GuideStepContents children for one quest, with _current
 * indexing _ChildList. ShowNext advances and MoveStep jumps to a given index. Moving past the last
 * child sends OnStepComplete to the parent dialog and hides this step.
 */
using UnityEngine;
using ExcelData;

namespace UI
{   
    public class UIWidget_GuideStep : UIWidgetBase
    {
        public int _QuestID;

        UIDialogBase _parentDlg;
        int _current;
        UIWidget_GuideStepContents[] _ChildList;

        protected override void OnAwakeUI()
        {
            _ChildList = GetComponentsInChildren<UIWidget_GuideStepContents>(true);
            for (int i = 0; i < _ChildList.Length; ++i)
            {
                _ChildList[i].gameObject.SetActive(false);
            }
        }

        public void Init(UIDialogBase parentDlg)
        {
            _parentDlg = parentDlg;
            _current = 0;
            UpdateContents();            
        }

        void UpdateContents()
        {
            int size = _ChildList.Length;
            UIWidget_GuideStepContents cur = _ChildList[_current];
            // Contents with _CloseOther hide every child first; otherwise earlier contents stay
            // visible beside the new one.
            if (cur._CloseOther)
            {
                for (int i = 0; i < size; ++i)
                {
                    _ChildList[i].gameObject.SetActive(false);
                }
            }     
            cur.gameObject.SetActive(true);  
            cur.Init(this);            
        }

        public void ShowNext()
        {
            _current += 1;
            // For example, with three contents, ShowNext from index 2 makes _current 3, which
            // equals the length and ends the guide.
            if (_current >= _ChildList.Length)
            {
                _parentDlg.SendMessage("OnStepComplete", this);
                Hide();
                return;
            }

            UpdateContents();
        }

        public void MoveStep(int stepSN)
        {
            _current = stepSN;
            if (_current >= _ChildList.Length)
            {
                _parentDlg.SendMessage("OnStepComplete", this);
                Hide();
                return;
            }

            UpdateContents();
        }
    }
}
