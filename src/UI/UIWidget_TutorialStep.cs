/*
 * Runs one tutorial step as a sequence of child contents widgets, shown in hierarchy order. Each
 * contents widget calls ShowNext when it is done. After the last one, the parent dialog receives
 * OnStepComplete and the step hides itself. MoveStep jumps to a given index and ends the step the
 * same way.
 */
using UnityEngine;
using NetCommon;

namespace UI
{
	public class UIWidget_TutorialStep : UIWidgetBase
	{
		[System.NonSerialized]
        public Contents_Tutorial.TutorialStep _ThisStep;

		UIWidget_TutorialStepContents[]	_ChildList = null;
		private UIDialogBase		_parentDlg = null;

        protected override void OnAwakeUI()
        {
            // Inactive children are included, because every entry is switched off here and only
            // enabled when its turn comes.
            this._ChildList = base.GetComponentsInChildren<UIWidget_TutorialStepContents>(true);
            for (int i = 0; i < this._ChildList.Length; ++i)
            {
                this._ChildList[i].gameObject.SetActive(false);
            }
        }

        public void Init(UIDialogBase parentDlg, Contents_Tutorial.TutorialStep thisStep)
        {
			this._parentDlg		= parentDlg;
			this._current		= 0;
            this._ThisStep      = thisStep;
            UpdateContents();
        }

		void UpdateContents()
		{
			int count			= this._ChildList.Length;
            // A contents widget flagged _CloseOther first hides all the others; otherwise the
            // earlier ones stay on screen alongside it.
            UIWidget_TutorialStepContents curContents = this._ChildList[this._current];
            if(curContents._CloseOther)
            {
                for (int i = 0; i < count; ++i)
                {
                    this._ChildList[i].gameObject.SetActive(false);
                }
            }
			curContents.gameObject.SetActive(true);
			curContents.Init(this);
            UIEventCallback.EventCall(UIEvent.Tutorial_ContentsUpdate, this._ThisStep, this._current);
		}
		
		int		_current	= 0;
		public void ShowNext()
		{
			++this._current;
			// Any index at or past the count ends the step; for example, with 4 contents, calling
			// ShowNext from index 3 completes it.
			if(this._current >= this._ChildList.Length)
			{
				this._parentDlg.SendMessage("OnStepComplete", this);
				Hide();
			}
			else
			{
				UpdateContents();
			}
		}

		public void MoveStep(int stepSN)
		{
			_current = stepSN;

			if(this._current >= this._ChildList.Length)
			{
				this._parentDlg.SendMessage("OnStepComplete", this);
				Hide();
			}
			else
			{
				UpdateContents();
			}
			
		}
	}
}
