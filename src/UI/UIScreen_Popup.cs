/*
 * Shows popup dialogs one at a time from a static FIFO queue. PushShowDlg enqueues a ShowInfo and
 * asks ShowFirst to display the head entry through instance.ShowDlg, but leaves that entry in the
 * queue. OnClosePopup removes the head and shows the next one, so each close must be matched by
 * one OnClosePopup call. The static instance is set in OnAwakeUI and cleared in OnDestroyUI, and
 * every display path goes through it.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace UI
{
    public class UIScreen_Popup : UIScreenBase
    {
        public static UIScreen_Popup instance;

        public class ShowInfo
        {
            public string id;
            public bool closeOther;
            public System.Type type;
            public System.Action<UIDialogBase> onComplete;
        }
        /// <summary>
        /// The queue is static, so it outlives any one screen instance. Its head is the dialog
        /// currently asked for, and that entry stays queued until OnClosePopup removes it.
        /// </summary>
        public static Queue<ShowInfo> _ShowQueue = new Queue<ShowInfo>();


        /// <summary>
        /// Shows the dialog right away, without going through the queue.
        /// </summary>
        public static void Show<T>(string id, bool closeOther, System.Action<T> onComplete) where T : UIDialogBase
        {
            if (instance == null)
                Debug.LogError("UIScreen_Popup이 꺼져 있습니다. Active상태로 시작해야합니다.");

            instance.ShowDlg<T>(id, closeOther, onComplete);
        }

        public static bool IsShow<T>(string id) where T : UIDialogBase
        {
            if (instance == null)
                Debug.LogError("UIScreen_Popup이 꺼져 있습니다. Active상태로 시작해야합니다.");

            var dlg = instance.FindChild<T>();
            if (dlg == null)
                return false;

            return dlg.IsShow();
        }

        /// <summary>
        /// Each push calls ShowFirst, which always shows the head of the queue. A new entry
        /// therefore appears only after every entry ahead of it has been removed by OnClosePopup.
        /// </summary>
        public static void PushShowDlg(System.Type type, string id, bool closeOther, System.Action<UIDialogBase> onComplete)
        {
            ShowInfo info = new ShowInfo();
            info.type = type;
            info.id = id;
            info.closeOther = closeOther;
            info.onComplete = onComplete;

            _ShowQueue.Enqueue(info);
            ShowFirst();
        }

        /// <summary>
        /// Matches by exact Type equality, so a queued subclass of the given type does not count.
        /// </summary>
        public static bool HaveShowList(System.Type type)
        {
            var iter = _ShowQueue.GetEnumerator();
            while (iter.MoveNext())
            {
                if (type == iter.Current.type)
                    return true;
            }

            return false;
        }

        static void ShowFirst()
        {
            if (_ShowQueue.Count == 0)
                return;

            if (instance == null)
                Debug.LogError("UIScreen_Popup이 꺼져 있습니다. Active상태로 시작해야합니다.");

            ShowInfo info = _ShowQueue.Peek();
            instance.ShowDlg(info.type, info.id, info.closeOther, info.onComplete);
        }

        public static void OnClosePopup()
        {
            // Dequeue runs before ShowFirst, so the closed entry is gone before the next head is
            // peeked.
            _ShowQueue.Dequeue();
            ShowFirst();
        }


        protected override void OnAwakeUI()
        {
            instance = this;
        }

        protected override void OnDestroyUI()
        {
            instance = null;
        }

        void Update()
        {
        }
    }
}
