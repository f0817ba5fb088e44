// Bare GUI outside namespace Utility stays the engine's, also in files that import both namespaces.
global using GUI = UnityEngine.GUI;
using UnityEngine;

namespace Utility
{
	/// <summary>
	/// Helpers for the OnGUI debug windows.
	/// </summary>
	public static class GUI
	{
		/// <summary>
		/// Lets OnGUI draw in a virtual refWidth x refHeight space scaled to the screen.
		/// </summary>
		public static void ScreenMatrix(int refWidth, int refHeight)
		{
			UnityEngine.Vector3 scale = new UnityEngine.Vector3(Screen.width / (float)refWidth, Screen.height / (float)refHeight, 1f);
			UnityEngine.GUI.matrix = Matrix4x4.TRS(UnityEngine.Vector3.zero, Quaternion.identity, scale);
		}
	}
}
