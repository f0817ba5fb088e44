using System;

namespace UI
{
	/// <summary>
	/// Where a dialog's prefab lives; UIDialogLoader reads it to load the dialog.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public sealed class UIDialogPathAttribute : Attribute
	{
		public DialogResType ResType { get; private set; }
		public string Path { get; private set; }

		public UIDialogPathAttribute(DialogResType resType, string path)
		{
			ResType = resType;
			Path = path;
		}
	}
}
