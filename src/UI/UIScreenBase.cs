/*
 * A screen that shows dialogs as its children. ShowDlg goes through LoadDlg, which reuses a child
 * already registered under the id or else loads one through UIDialogLoader and attaches it.
 * onComplete runs at once for an existing child, and for a new one when the loader calls back.
 */
using System;
using UnityEngine;

namespace UI
{
	public class UIScreenBase : UIBase 
	{
		public void ShowDlg<T>(string id, bool closeOther) where T : UIDialogBase
		{
			ShowDlg<T>(id, closeOther, null);
		}

		public void ShowDlg<T>(string id, bool closeOther, Action<T> onComplete) where T : UIDialogBase
		{
			if (closeOther) HideChild();
			ShowDlg(typeof(T), id, closeOther, (UIDialogBase dlg) =>
			{
				// If the dialog is not a T, the as-cast passes null to onComplete.
				if (onComplete != null) onComplete(dlg as T);
			});
		}

		public void ShowDlg(Type type, string id, bool closeOther, Action<UIDialogBase> onComplete)
		{
			if (closeOther) HideChild();
			LoadDlg(type, id, (UIDialogBase dlg) =>
			{
				// Show is called only when the dialog is not already showing.
				if (!dlg.IsShow()) dlg.Show();
				if (onComplete != null) onComplete(dlg);
			});
		}

		public void LoadDlg<T>(string id, Action<T> onComplete) where T : UIDialogBase
		{
			LoadDlg(typeof(T), id, (obj) =>
			{
				if (onComplete != null) onComplete(obj as T);
			});
		}

		public void LoadDlg(Type type, string id, Action<UIDialogBase> onComplete)
		{
			// The lookup uses the id alone, so the type is not checked when an existing child is
			// found.
			var dlg = FindChild<UIDialogBase>(id);

			if (null == dlg)
			{
				UIDialogLoader.LoadDlg(type, (dlgObject) =>
				{
					if (null != dlgObject)
					{
						// Setting transform.parent keeps the world position, so the loaded local
						// position and scale are saved first and written back after reparenting.
						Vector3 localPos = dlgObject.transform.localPosition;
						Vector3 localScale = dlgObject.transform.localScale;
						dlgObject.transform.parent = transform;
						dlgObject.transform.localPosition = localPos;
						dlgObject.transform.localScale = localScale; 
						dlgObject.SetActive(true);

						dlg = dlgObject.GetComponent<UIDialogBase>();
						// onComplete still runs when the object has no UIDialogBase, and gets null
						// then; if the loader returns null, onComplete is never called.
						if (null != dlg) AddChild(dlg);
						if (onComplete != null) onComplete(dlg);
					}
				});
			}
			else
			{
				if (onComplete != null) onComplete(dlg);
			}
		}
	}
}
