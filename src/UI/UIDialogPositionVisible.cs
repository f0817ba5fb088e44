/*
 * Dialog base that shows and hides by moving its transform between _initPos and _hidePos while the
 * GameObject stays active. Because the object is never deactivated, Unity's OnEnable and OnDisable
 * do not fire, so the show and hide hooks are called directly here. _isShow holds the logical
 * state that IsShow reports.
 */
using UnityEngine;

namespace UI
{
    public abstract class UIDialogPositionVisible : UIDialogBase
    {
        Vector3 _initPos;
        Vector3 _hidePos;
        bool _isShow;
        
        #region override function

        protected override void OnAwakeUI()
        {
            _isShow = true;
            _initPos = new Vector3(240.0f, 400.0f, 0.0f);
            _hidePos = new Vector3(-5000.0f, 0.0f, 0.0f);
        }

        /// <summary>
        /// Unlike the base Show, there is no early return when already shown, so each call resets
        /// the position and runs OnShowUI again.
        /// </summary>
        protected override void Show(bool playAnim)
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[{0}] Show \n", gameObject.name));
            }

            transform.localPosition = _initPos;

            OnShowUI();

            _isShow = true;

            if (playAnim && null != _Animation && _OnShowAnimation != null && _OnShowAnimation.clip != null)
            {
                StartCoroutine(OnAnimationPlay(_OnShowAnimation, null, null));
            }
        }

        /// <summary>
        /// Both conditions must hold: an inactive object is never reported as shown, whatever
        /// _isShow says.
        /// </summary>
        public override bool IsShow()
        {
            if (!transform.gameObject.activeInHierarchy)
            {
                return false;
            }
            
            return _isShow;
        }

        protected override void Hide(bool playAnim)
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[{0}] Hide \n", gameObject.name));
            }

            // _isShow drops at once, but with an animation the move to _hidePos and the OnHideUI
            // call wait until the clip's delay and length have elapsed.
            _isShow = false;

            if (playAnim && null != _Animation && _OnHideAnimation != null && _OnHideAnimation.clip != null)
            {
                StartCoroutine(OnAnimationPlay(_OnHideAnimation, null, () =>
                {
                    transform.localPosition = _hidePos;

                    OnHideUI();
                }));
            }
            else
            {
                transform.localPosition = _hidePos;

                OnHideUI();
            }
        }

        #endregion
    }
}
