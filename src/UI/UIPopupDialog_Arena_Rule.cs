/*
 * Builds the arena rules text each time the dialog is shown by joining seven localized strings,
 * keys numbered 1 through 7, into one label.
 */
using System.Linq;
using System.Text;
using UnityEngine;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources , "Dialog/Dlg_PopupArena/UIPopupDialog_Arena_Rule")]
    public class UIPopupDialog_Arena_Rule : UIPopupDialog
    {
        [SerializeField] private UILabel _Label_Contents;

        protected override void OnShowUI()
        {
            var builder = new StringBuilder();
            // The strings are appended with no separator between them.
            for(int i = 1; i < 8; ++i)
            {
                builder.Append(ExcelData.DataManager.GetString("IDS_ARENARULE_"+i.ToString())); 
            }
        
            _Label_Contents.text = builder.ToString();
        }

        public override void UpdateUI()
        {
            
        }
    }
}
