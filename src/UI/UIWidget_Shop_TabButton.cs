/*
 * Shop tab widget that shows selection by swapping between two background sprites, and IsSelected
 * reads the state back from the selected sprite, so the sprites are the only record of selection.
 */
using UnityEngine;

namespace UI
{
    public class UIWidget_Shop_TabButton : UIWidgetBase
    {
        [SerializeField] private UIButton _Button_Select;
        [SerializeField] private UISprite _Sprite_Background;
        [SerializeField] private UISprite _Sprite_Background_Selected;
        [SerializeField] private UILabel _Label_Name;
        
        protected override void OnStartUI()
        {
            
        }
        
        public override void UpdateUI()
        {
            
        }

        public void SetSelected(bool s)
        {
            _Sprite_Background.gameObject.SetActive(s == false);
            _Sprite_Background_Selected.gameObject.SetActive(s);
        }

        public bool IsSelected()
        {
            // activeInHierarchy also requires every parent to be active, so this returns false
            // while the widget is hidden, even after SetSelected(true).
            return _Sprite_Background_Selected.gameObject.activeInHierarchy;
        }

        public void SetName(string name)
        {
        }

        public void SetButtonEnable(bool e)
        {
            // Toggles only the UIButton component, leaving the GameObject and background sprites
            // unchanged.
            this._Button_Select.enabled = e;
        }
    }
}
