/*
 * Shows queued toast messages one at a time. Show appends to a static list shared by every
 * instance and starts playback only when nothing is playing. PlayNext asks the popup screen for
 * the dialog, and its callback lets PopAndPlayMessage take the oldest message, run the fade and
 * scale tweens, and schedule StopPlay after _Duration seconds. StopPlay hides the dialog and calls
 * PlayNext again, so the chain runs until the list is empty.
 */
using ExcelData;
using InGame;
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_GameMessage")]
    public class UIPopupDialog_GameMessage : UIPopupDialog
    {
        [SerializeField]
        private UILabel _Label_Message;
        [SerializeField]
        private UISprite _Sprite_Icon;
        [SerializeField]
        private TweenAlpha _Tween_Alpha;
        [SerializeField]
        private TweenScale _Tween_Scale;
        [SerializeField]
        private float _Duration = 2;

        private static List<string> _MesssageList = new List<string>();
        /// <summary>
        /// Stays true from the first PlayNext until PlayNext finds the list empty, so Show calls
        /// made during playback only queue.
        /// </summary>
        private static bool _IsPlaying = false;

        public static void Show(string msg)
        {
            _MesssageList.Add(msg);
            if (_IsPlaying == false)
            {
                PlayNext();
            }
        }

        private static void PlayNext()
        {
            if (_MesssageList.Count == 0)
            {
                _IsPlaying = false;
                return;
            }

            _IsPlaying = true;
            UIScreen_Popup.Show<UIPopupDialog_GameMessage>("UIPopupDialog_GameMessage", false, (dlg) => 
            {
                dlg.PopAndPlayMessage();                
            });
        }

        private void PopAndPlayMessage()
        {
            gameObject.SetActive(true);

            string msg = _MesssageList[0];
            _MesssageList.RemoveAt(0);

            _Label_Message.text = msg;
            Vector3 newPos = _Sprite_Icon.transform.localPosition;
            // Sets the icon's x to minus half the label width minus the icon width: a 200-wide
            // label and a 40-wide icon give -100 - 40 = -140.
            newPos.x = -_Label_Message.width * 0.5f - _Sprite_Icon.width;
            _Sprite_Icon.transform.localPosition = newPos;
            _Tween_Alpha.ResetToBeginning();
            _Tween_Alpha.PlayForward();
            _Tween_Scale.ResetToBeginning();
            _Tween_Scale.PlayForward();
            // Called by name, so renaming StopPlay means changing this string too.
            Invoke("StopPlay", _Duration);
        }

        private void StopPlay()
        {
            gameObject.SetActive(false);
            PlayNext();
        }
    }
}
