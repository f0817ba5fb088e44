/*
 * Shows an item slot with icon, count, name, description, grade background, fragment marker and,
 * for owned awaken runes, a direction backdrop. An item can come from an owned serial number, an
 * id-grade-count triple or a ready table row. Each InitItemInfo overload stores the row and count
 * and calls UpdateUI, which fills every assigned control. InitEmpty and SetEmpty blank the slot,
 * SetSelected swaps the two backgrounds, and OnButton_Selected opens the item popup for the stored
 * row.
 */
using UnityEngine;
using System;

namespace UI
{
	public class UIWidget_Slot_Item : UIWidgetBase
    {
        [SerializeField] UISprite _Background;
        [SerializeField] UISprite _Background_Selected;
        [SerializeField] UISprite _Sprite_RuneDirection;
        [SerializeField] UISprite _Icon;
        [SerializeField] UISprite _FragmentIcon;
        [SerializeField] UILabel _Count;
        [SerializeField] string _CountFormat;

        [SerializeField] UILabel _Name;
        [SerializeField] UILabel _Desc;

        [NonSerialized] public ExcelData.Data_Item _DataItem;
        [NonSerialized] public int _ItemCount;

        /// <summary>
        /// Only the serial-number overload sets this; the other overloads leave its earlier value,
        /// and the rune branch of UpdateUI reads it.
        /// </summary>
        [NonSerialized] public NetCommon.ItemInfo _ItemInfo;


        protected override void OnAwakeUI()
        {
            if (null != _FragmentIcon)
            {
                _FragmentIcon.gameObject.SetActive(false);
            }
        }


        public void InitItemInfo(long SN)
        {
            // Owned item record for the serial number; its id and grade key the table lookup, and
            // its count becomes the slot count.
            _ItemInfo = NetCommon.NetDataContainer.GetItemInfo(SN);
            _DataItem = ExcelData.DataManager.GetItem<ExcelData.Data_Item>(
                new ExcelData.TwoKey(_ItemInfo.ID, _ItemInfo.Grade));
            _ItemCount = _ItemInfo.Count;
            UpdateUI();
        }

        public void InitItemInfo(int id, int grade, int count)
        {
            _DataItem = ExcelData.DataManager.GetItem<ExcelData.Data_Item>(
                new ExcelData.TwoKey(id, grade));
            _ItemCount = count;
            UpdateUI();
        }
        
        public void InitItemInfo(ExcelData.Data_Item itemData,int count)
        {
            _DataItem = itemData;
            _ItemCount = count;
            UpdateUI();
        }

        /// <summary>
        /// Hides the visible parts and resets the background but keeps _DataItem, so a later
        /// UpdateUI can show the item again.
        /// </summary>
        public void InitEmpty()
        {
            if (null != _Icon)
            {
                _Icon.gameObject.SetActive(false);
            }
            if (null != _Count)
            {
                _Count.gameObject.SetActive(false);
            }
            if (null != _Desc)
            {
                _Desc.gameObject.SetActive(false);
            }
            if (null != _Name)
            {
                _Name.gameObject.SetActive(false);
            }
            if (null != _Background)
            {
                _Background.spriteName = "iconbgbox";
                _Background.SetDirty();
            }
        }

        public override void UpdateUI()
        {
            if (_DataItem == null)
            {
                return;
            }

            if (null != _Icon)
            {
                // The scale is reset because the rune branch below may have shrunk the icon.
                _Icon.transform.localScale = Vector3.one;
                _Icon.gameObject.SetActive(true);
            }
            if (null != _Count)
            {
                _Count.gameObject.SetActive(true);
            }
            if (null != _Desc)
            {
                _Desc.gameObject.SetActive(true);
            }

            Utililty.SetSprite(_Icon, _DataItem.Icon);

            if (null != _Count)
			{
				if (!string.IsNullOrEmpty(_CountFormat))
				{
					// A zero count shows as empty text: with the format "x{0}", count 3 gives "x3"
					// and count 0 gives "x".
					_Count.text = string.Format(_CountFormat, (_ItemCount == 0) ? string.Empty : _ItemCount.ToString());
				}
				else
				{
					_Count.text = (_ItemCount == 0) ? string.Empty : _ItemCount.ToString();
				}
            }
            if (null != _Name)
            {
                _Name.text = ExcelData.DataManager.GetString(_DataItem.Name);
            }
            if (null != _Desc)
            {
                _Desc.text = ExcelData.DataManager.GetString(_DataItem.Desc);
            }
            if (null != _FragmentIcon)
            {
                // The fragment marker is shown only for HeroFragment and TacticFragment items, each with
                // its own sprite.
                _FragmentIcon.gameObject.SetActive(_DataItem.Type == ExcelData.ItemType.HeroFragment ||
                    _DataItem.Type == ExcelData.ItemType.TacticFragment);
                if (_DataItem.Type == ExcelData.ItemType.HeroFragment)
                {
                    _FragmentIcon.spriteName = "icon_piece";
                    _FragmentIcon.SetDirty();
                }
                else if (_DataItem.Type == ExcelData.ItemType.TacticFragment)
                {
                    _FragmentIcon.spriteName = "icon_piece1";
                    _FragmentIcon.SetDirty();
                }
            }
            if (null != _Background)
            {
				// Grade 0 uses the neutral box; grade 4, for example, uses "rune_board_grade_4".
				if (_DataItem.Grade != 0)
				{
					_Background.spriteName = "rune_board_grade_" + _DataItem.Grade.ToString();
					_Background.SetDirty();
				}
				else
				{
					_Background.spriteName = "iconbgbox";
					_Background.SetDirty();
				}
            }

            // Only awaken runes with an owned ItemInfo get the direction backdrop. A Direction of
            // 2 selects "rune_equip_bg_n_2", and the icon shrinks to RuneScale to fit inside it.
            if (_DataItem.Type == ExcelData.ItemType.AwakenRune && _ItemInfo != null)
            {
                if (null != _Sprite_RuneDirection)
                {
                    _Sprite_RuneDirection.gameObject.SetActive(true);
                }

                if (null != _Sprite_RuneDirection)
                {
                    _Sprite_RuneDirection.spriteName = string.Format("rune_equip_bg_n_{0}", _ItemInfo.RuneInfo.Direction);
                    _Sprite_RuneDirection.SetDirty();
                }

                if (null != _Icon)
                {
                    _Icon.transform.localScale = RuneScale;
                }
            }
            else
            {
                if (null != _Sprite_RuneDirection)
                {
                    _Sprite_RuneDirection.gameObject.SetActive(false);
                }

                if (null != _Icon)
                {
                    _Icon.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Uniform 0.55 scale applied to awaken rune icons.
        /// </summary>
        private static Vector3 RuneScale = new Vector3(0.55f, 0.55f, 0.55f);

        /// <summary>
        /// True hides the icon and count, and false shows them; the background is reset to the
        /// neutral box either way.
        /// </summary>
        public void SetEmpty(bool b)
        {
            if (null != _Icon)
            {
                _Icon.gameObject.SetActive(!b);
            }
            if (null != _FragmentIcon)
            {
                // The marker is changed only while it is active, so SetEmpty(false) never reveals
                // a marker that UpdateUI had hidden.
                if (_FragmentIcon.gameObject.activeInHierarchy)
                    _FragmentIcon.gameObject.SetActive(!b);
            }
            if (null != _Count)
            {
                _Count.gameObject.SetActive(!b);
            }
            if (null != _Background)
            {
                _Background.spriteName = "iconbgbox";
                _Background.SetDirty();
            }
        }

        /// <summary>
        /// With both backgrounds assigned, exactly one is visible: the selected one when b is true.
        /// </summary>
        public void SetSelected(bool b)
        {
            if (null != _Background_Selected)
            {
                _Background_Selected.gameObject.SetActive(b);
            }
            if (null != _Background)
            {
                _Background.gameObject.SetActive(!b);
            }
        }

		public void OnButton_Selected()
		{
			if(_DataItem == null)
			{
				return;
			}

			UIScreen_Popup.Show<UIPopupDialog_ItemInfo>("UIPopupDialog_ItemInfo", false, (dlg) =>
				{
					dlg.InitItemInfo(_DataItem.Id, _DataItem.Grade);
				});
		}
    }
}
