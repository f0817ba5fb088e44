/*
 * An empty battle-deck banner dialog, tied only to its resource prefab path.
 */
namespace UI
{
    using ExcelData;
    using NetCommon;
    using UnityEngine;

    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_BattleDeck/UIDialog_BattleDeck_Banner")]
    public class UIDialog_BattleDeck_Banner : UIDialogBase
    {
    }
}
