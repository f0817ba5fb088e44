/*
 * Base for one step's content in a guide sequence. Init stores the parent guide and runs Execute.
 * Execute starts a timed advance when configured, replays every tween, and runs every
 * Tutorial_Function below this object, inactive ones included. Completion, whether by timer,
 * button or subclass, calls the parent's ShowNext, so Init must have set the parent first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using ExcelData;

namespace UI
{
    public class UIWidget_GuideStepContents : UIWidgetBase
    {
        public enum NextStepType
        {
            TimeOver,
            UIButton_Press,
            Custom,
        }

        [SerializeField]
        NextStepType _NextStepType;

        [SerializeField]
        public bool _CloseOther;

        [SerializeField]
        float _Duration;

        protected UIWidget_GuideStep _parentDlg = null;
        public virtual void Init(UIWidget_GuideStep parentDlg)
        {
            _parentDlg = parentDlg;
            Execute();
        }

        protected void Execute()
        {
            if (NextStepType.TimeOver == _NextStepType)
            {
                // The coroutine is started by name, so the method TimeOver must keep that name.
                StartCoroutine("TimeOver", _Duration);
            }

            PlayTween();

            var functions = GetComponentsInChildren<Tutorial_Function>(true);
            for (var i = 0; i < functions.Length; i++)
            {
                functions[i].OnExecuteFunction();
            }
        }

        IEnumerator TimeOver(float duration)
        {
            yield return new WaitForSeconds(duration);
            yield return new WaitForEndOfFrame();

            Complete();
        }

        protected void PlayTween()
        {
            UITweener[] tweeners = GetComponentsInChildren<UITweener>(true);
            for (int i = 0; i < tweeners.Length; i++)
            {
                // Resetting first makes each tween play from its start every time the step runs.
                tweeners[i].ResetToBeginning();
                tweeners[i].PlayForward();
            }
        }

        protected override void OnAddContentsUpdater()
        {
            
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnButton_Process()
        {
            Complete();
        }

        protected void Complete()
        {
             _parentDlg.ShowNext();
        }
    }
}
