/*
 * A warehouse tab whose selected state is shown by swapping two background sprites, with an
 * optional new-item marker.
 */
using UnityEngine;
using ExcelData;

namespace UI
{
	public class UIWidget_Warehouse_TabButton : UIWidgetBase 
	{
		[SerializeField]
		UIButton _Button_Select;
		[SerializeField]
		UISprite _Sprite_NewAlarm;
		[SerializeField]
		UISprite _Sprite_Background;
		[SerializeField]
		UISprite _Sprite_Background_Selected;

		[SerializeField]
		UILabel _Label_Name;

		protected override void OnStartUI()
		{
		}

		public override void UpdateUI()
		{
		}

		public void SetSelected(bool s)
		{
			_Sprite_Background.gameObject.SetActive(!s);
			_Sprite_Background_Selected.gameObject.SetActive(s);
		}

		public void SetAlarm(bool a)
		{
			if (null != _Sprite_NewAlarm)
			{
				_Sprite_NewAlarm.gameObject.SetActive(a);
			}
		}

		public bool IsSelected()
		{
			// Reads the selected background's activeInHierarchy, so it is false while any parent
			// is inactive.
			return _Sprite_Background_Selected.gameObject.activeInHierarchy;
		}

		public void SetName(string name)
		{
		}

		public void SetButtonEnable(bool e)
		{
			// Toggles only the UIButton component, not the object.
			_Button_Select.enabled = e;
		}
	}
}
