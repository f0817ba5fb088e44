/*
 * Speech-bubble dialog that shows one message after a delay and can close itself. ShowTalk stores
 * the settings, sizes the background and hides both parts. Named Invoke calls then reveal them
 * after the delay and, for a positive duration, close the bubble. CloseTalk despawns pooled
 * bubbles and only deactivates the others.
 */
using ExcelData;
using UnityEngine;


namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_Talk")]
    public class UIPopupDialog_Talk : UIDialogBase
    {
        [SerializeField]
        private UILabel _Label_Contents;
        [SerializeField]
        private UISprite _Sprite_BG;
        [SerializeField]
        private Vector2 _Offset = new Vector2(50, 50);

        private string _Msg;
        private float _Duration;
        private float _Delay;
        private bool _PoolObject;
        private bool _Resize = true;

        public void ShowTalk(UITalkInfoList.TalkInfo info, bool isPoolObject = false)
        {
            // Picks one string ID at random. The integer Random.Range excludes its upper bound, so
            // the index stays valid as long as the list has at least one entry.
            int talkIndex = Random.Range(0, info.stringTableID.Count);
            ShowTalk(DataManager.GetString(info.stringTableID[talkIndex]), info.duration, info.delay, info.resetScale, isPoolObject);
        }

        public void ShowTalk(string msg, float duration, float delay, bool resize, bool isPoolObject)
        {
            base.gameObject.SetActive(true);
            _Msg = msg;
            _Duration = duration;
            _Delay = delay;
            _Resize = resize;
            _PoolObject = isPoolObject;

            UpdateUI();

            _Label_Contents.gameObject.SetActive(false);
            _Sprite_BG.gameObject.SetActive(false);

            base.Invoke("SetActive", delay);

            // With delay 0.5 and duration 2 the bubble appears at 0.5 s and closes at 2.5 s. A
            // zero or negative duration leaves it open until CloseTalk is called elsewhere.
            if (duration > 0)
            {
                 base.Invoke("CloseTalk", duration + delay);
            }
           
        }

        public void SetMessage(string msg)
        {
            _Msg = msg;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Label_Contents.text = _Msg;
            if (_Resize)
            {
                Vector2 localSize = _Sprite_BG.localSize;
                // The background is the printed text size plus _Offset: 300 by 40 of text with the
                // default 50, 50 offset gives 350 by 90.
                localSize.x = _Label_Contents.printedSize.x + _Offset.x;
                localSize.y = _Label_Contents.printedSize.y + _Offset.y;
                _Sprite_BG.height = (int)localSize.y;
                _Sprite_BG.width = (int)localSize.x;
            }
        }
        /// <summary>
        /// Public and called by name through Invoke, so renaming it means changing the string in
        /// ShowTalk.
        /// </summary>
        public void SetActive() 
        {
            _Label_Contents.gameObject.SetActive(true);
            _Sprite_BG.gameObject.SetActive(true);
        }

        public void CloseTalk()
        { 
            if (_PoolObject)
            {
                Entity.Despawn(transform);
            }
            else
            {
                base.gameObject.SetActive(false);
            }
        }
    }
}
