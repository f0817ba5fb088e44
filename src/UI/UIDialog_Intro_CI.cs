/*
 * Plays the intro CI animation and, when it ends or cannot be played, tells the owning intro
 * screen so the intro sequence can go on.
 */
using UnityEngine;
using UI;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Intro/UIDialog_Intro_CI")]
    public class UIDialog_Intro_CI : UIDialogBase
    {
        [SerializeField]
        string _CI_AnimationName; 

        UIScreen_Intro _IntroScreen;

        protected override void OnStartUI() 
        {
            _IntroScreen = Parent as UIScreen_Intro; 
            if (null == _IntroScreen)
            {
                Debug.LogError("UIDialog_Intro_CI is not intro screen child"); 
            }

            // If PlayAnimation returns false, the finish handler runs at once so the intro still
            // advances.
            if (false == PlayAnimation(_CI_AnimationName, OnCIAnimationStart, OnCIAnimationFinished))
            {
                OnCIAnimationFinished();
            }
        }    

        void OnCIAnimationStart()
        {
        }

        void OnCIAnimationFinished()
        {
            // Without an intro screen parent nothing is notified, and only the error from
            // OnStartUI has been logged.
            if (null != _IntroScreen)
            {
                _IntroScreen.OnCIAnimationFinished(); 
            }
        }

        public override void UpdateUI()
        {
        }

        public void OnButtonBack()
        {
        }
    }
}
