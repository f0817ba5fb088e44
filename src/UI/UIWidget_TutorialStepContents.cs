/*
 * One item of a tutorial step. Init stores the owning step and runs Execute, which restarts every
 * child tween, fires every child Tutorial_Function, and for TimeOver starts a timer. The item
 * moves the step on through Complete: for TimeOver after _Duration seconds plus one frame end, for
 * a button through OnButton_Process, or otherwise from subclass code.
 */
using UnityEngine;
using System.Collections;

using UI;

namespace UI
{
	public class UIWidget_TutorialStepContents : UIWidgetBase
	{
		public enum NextStepType
		{
			TimeOver,
			UIButton_Press,
			Custom,
		}

		[SerializeField]
		private NextStepType		_NextStepType = NextStepType.TimeOver;
		[SerializeField]
		public bool _CloseOther = false;
		[SerializeField]
		private float				_Duration = 0.5f;

		protected UIWidget_TutorialStep	_parentDlg = null;
		public virtual void		Init(UIWidget_TutorialStep parentDlg)

		{
			_parentDlg				= parentDlg;
			Execute ();
		}

		protected void Execute()
		{
			if(NextStepType.TimeOver == _NextStepType)
			{
				StartCoroutine("TimeOver", _Duration);
			}

			PlayTween();

			// Inactive children are included, so functions placed on disabled objects still run.
			Tutorial_Function[] funcList = GetComponentsInChildren<Tutorial_Function>(true);
			for(int i=0; i<funcList.Length; ++i)
			{
				funcList[i].OnExecuteFunction();
			}
		
		}
		
	    IEnumerator TimeOver(float duration)
	    {
	        yield return new WaitForSeconds(duration);
			yield return new WaitForEndOfFrame();
			Complete();
	    }

		protected void	 PlayTween()
		{
			UITweener[] list = GetComponentsInChildren<UITweener>(true);
			for(int i=0; i<list.Length; ++i)
			{
				list[i].ResetToBeginning();
				list[i].PlayForward();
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
			// Before Init sets an owning step, completion is ignored.
			if(null == _parentDlg)
			{
				return;
			}
			
			_parentDlg.ShowNext();
		}
	}
}
