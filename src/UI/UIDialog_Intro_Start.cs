/*
 * Forwards a press of the intro start button to the owning intro screen; if the dialog's parent is
 * not an intro screen, an error is logged at start and presses are ignored.
 */
using UnityEngine;
using UI;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Intro/UIDialog_Intro_Start")]
    public class UIDialog_Intro_Start : UIDialogBase
    {
        UIScreen_Intro _IntroScreen;
        
        protected override void OnStartUI() 
        {
            _IntroScreen = Parent as UIScreen_Intro; 
            if (null == _IntroScreen)
            {
                Debug.LogError("UIDialog_Intro_Start is not intro screen child \n"); 
            }
        }    

        public void OnButton_Start()
        {
            if (null != _IntroScreen)
            {
                _IntroScreen.OnStartButtonPresed();
            }
        }
    }
}
