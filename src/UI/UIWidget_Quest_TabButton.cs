/*
 * A quest tab button whose selected look comes from two background sprites toggled against each
 * other. Selection is read back from whether the selected sprite is active in the hierarchy.
 */
using UnityEngine;

namespace UI
{
    public class UIWidget_Quest_TabButton : UIWidgetBase
    {
        [SerializeField] private UIButton   _Button_Select;
        [SerializeField] private UISprite   _Sprite_NewAlarm;
        [SerializeField] private UISprite   _Sprite_Background;
        [SerializeField] private UISprite   _Sprite_Background_Selected;
        [SerializeField] private UILabel    _Label_Name;
        
        protected override void OnStartUI()
        {
            
        }

        public override void UpdateUI()
        {
            
        }

        public void SetSelected(bool s)
        {
            _Sprite_Background.gameObject.SetActive(false == s);
            _Sprite_Background_Selected.gameObject.SetActive(s);
        }

        public bool IsSelected()
        {
            // Uses activeInHierarchy, so an inactive parent makes this return false even after
            // SetSelected(true).
            return _Sprite_Background_Selected.gameObject.activeInHierarchy;
        }

        public void SetAlarm(bool a)
        {
            // The alarm sprite is optional and is skipped when it is not assigned.
            if (null != _Sprite_NewAlarm)
            {
                _Sprite_NewAlarm.gameObject.SetActive(a);
            }
        }

        public void SetName(string name)
        {
        }

        public void SetButtonEnable(bool e)
        {
            // Toggles only the button component; the object stays visible.
            _Button_Select.enabled = e;
        }
    }
}
