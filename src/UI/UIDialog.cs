/*
 * Defines the dialog base class, whose Parent returns the UIBase parent given to SetParent as a
 * UIScreenBase, and a default dialog that does nothing at startup.
 */
using Utility;

namespace UI
{
    #region Dialog base

    public abstract class UIDialogBase : UIBase
    {
        public UIScreenBase Parent
        {
            get
            {
                if (null == _Parent)
                {
                    return null;
                }
                return _Parent as UIScreenBase;
            }
        }
    }

    public class UIDialogDefault : UIDialogBase
    {
        private UIButton test;
        private UIScrollView test2;

        protected override void OnStartUI()
        {
        }
    }

    #endregion
}
