// The dialogs name it unqualified as well as Utility.DialogResType.
global using DialogResType = Utility.DialogResType;

namespace Utility
{
	/// <summary>
	/// How UIDialogLoader finds a dialog: Resources.Load, the asset bundles, or an object already in the scene.
	/// </summary>
	public enum DialogResType
	{
		Resources,
		AssetBundle,
		ExistInScene,
	}
}
