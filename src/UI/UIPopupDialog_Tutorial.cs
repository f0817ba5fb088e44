/*
 * Step-by-step tutorial popup in which each child step widget is one step, indexed by its
 * hierarchy order to match TutorialStep values. Init chooses the starting step, and ChangeStep
 * keeps exactly one step widget active. A finished step reports to OnStepComplete, which moves to
 * the next index or hides the popup after Step_15_EnterBattle5.
 */
using UnityEngine;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupTutorial/UIPopupDialog_Tutorial")]
    public class UIPopupDialog_Tutorial : UIPopupDialog
    {
        private UIWidget_TutorialStep[] _Step_Group;

        protected override void OnAwakeUI()
        {
            // includeInactive true also finds steps that start disabled; the array follows
            // hierarchy order, which defines each step's index.
            _Step_Group = GetComponentsInChildren<UIWidget_TutorialStep>(true);
            for( int i = 0; i < _Step_Group.Length; ++i)
            {
                _Step_Group[i].gameObject.SetActive(false);
            }
        }

        protected override void OnHideUI()
        {
            base.OnHideUI();
        }


        private int _curStep = 0;
        /// <summary>
        /// step is cast directly to TutorialStep, so callers pass the enum's integer value.
        /// </summary>
        public void Init( int step)
        {
            _curStep = step;
            ChangeStep((Contents_Tutorial.TutorialStep)_curStep);            
        }

        void ChangeStep( Contents_Tutorial.TutorialStep step)
        {
            // Steps at or past the widget count are ignored and the current step stays shown. For
            // example, with 16 widgets a request for step 16 returns here.
            if ( step >= (Contents_Tutorial.TutorialStep)(_Step_Group.Length) )
            {
                return;
            }

            int num_step = _Step_Group.Length;
            for (int i = 0; i < num_step; ++i)
            {
                _Step_Group[i].gameObject.SetActive(false);
            }
            
            // The step-change event fires before the new widget is activated, carrying the step
            // and 0.
            UIEventCallback.EventCall(UIEvent.Tutorial_Step_Change, step,0);
            _Step_Group[(int)step].gameObject.SetActive(true);

            // Init gives the activated widget this dialog and its step.
            _Step_Group[(int)step].Init(this, step);
        }
        

        public void OnStepComplete(UIWidget_TutorialStep step)
        {
            // Completing Step_15_EnterBattle5 closes the popup; any other completion shows the
            // next step, so completing step 3 shows step 4.
            if (step._ThisStep == Contents_Tutorial.TutorialStep.Step_15_EnterBattle5)
            {
                Hide();
            }
            else
            {
                _curStep = (int)step._ThisStep + 1;
                ChangeStep((Contents_Tutorial.TutorialStep)_curStep);
            }
        }

        protected override void OnAddContentsUpdater()
        {
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }
    }
}
