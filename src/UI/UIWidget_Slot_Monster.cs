/*
 * Shows a monster's icon, name and description from its table row, found by id in InitInfo.
 * UpdateUI returns early when no row was found, and InitEmpty hides only the icon, which UpdateUI
 * shows again.
 */
using ExcelData;
using UnityEngine;

namespace UI
{
    public class UIWidget_Slot_Monster : UIWidgetBase
    {
        [SerializeField] UISprite _Icon;
        [SerializeField] UILabel _Name;
        [SerializeField] UILabel _Desc;

        private Data_UnitMonster _Data;

        public void InitInfo(int id)
        {
            // Null for an unknown id, which leaves the slot unchanged.
            _Data = DataManager.Data_UnitMonster.Find(id);
            UpdateUI();    
        }

        public void InitEmpty()
        {
            if( null != _Icon)
            {
                _Icon.gameObject.SetActive(false);
            }
        }

        public override void UpdateUI()
        {
            if (_Data == null)
            {
                return;
            }

            if( null != _Icon)
            {
                _Icon.gameObject.SetActive(true);
                _Icon.spriteName = _Data.Icon;
                _Icon.SetDirty();
            }
            if( null != _Desc)
            {
                _Desc.text = DataManager.GetString(_Data.Desc);
            }
            if( null != _Name)
            {
                _Name.text = DataManager.GetString(_Data.Name);
            }
        }
    }
}
