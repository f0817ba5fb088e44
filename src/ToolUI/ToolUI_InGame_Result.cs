/*
 * Shows the game-result window: OnGUI opens a GUI.Window, and its callback only sets a 480 by 800
 * screen matrix.
 */
using UnityEngine;


namespace ToolUI
{
    public class ToolUI_InGame_Result : ToolUI_Base
    {
        public ToolUI_InGame_Result()
        {

        }

        protected override void OnGUI(Rect windowRect)
        {
            GUI.Window("OnGUI_Window".GetHashCode(), windowRect, OnGUI_Window, "게임결과");
        }

        private void OnGUI_Window(int windowID)
        {
            Utility.GUI.ScreenMatrix(480, 800);
        }
    }
}
