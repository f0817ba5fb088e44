/*
 * Base class for tool screens, where DrawGUI calls the subclass's OnGUI only while the Show/Hide
 * flag, which starts true, is set.
 */
using UnityEngine;

namespace ToolUI
{
    public abstract class ToolUI_Base
    {
        protected ToolUI_Base()
        {

        }

        bool _show = true;

        public void Show()
        {
            _show = true;
        }

        public void Hide()
        {
            _show = false;
        }

        public void DrawGUI(Rect windowRect)
        {
            if (!_show)
                return;

            OnGUI(windowRect);
        }

        protected abstract void OnGUI(Rect windowRect);
    }
}
