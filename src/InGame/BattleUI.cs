/*
 * Holds a static BattleUI instance and one static UIPanel named "3D UI Root" on the "UI" layer.
 * Init creates the panel only if none exists, so all players share it. Release destroys it and
 * clears both statics.
 */
using UnityEngine;

namespace InGame
{
    public class BattleUI : RPGController, IInitialize, IRelease
    {
        public static BattleUI Instance;
        public static UIPanel _3DUI_Root = null;

        public BattleUI(RPG_Player player)
            : base(player)
        {
        }

        #region IInitialize

        public void Init()
        {
            Instance = this;


            // The root is static, so a second Init reuses the existing panel instead of creating
            // another.
            if (null == _3DUI_Root)
            {
                GameObject go = new GameObject("3D UI Root");
                go.layer = LayerMask.NameToLayer("UI");

                _3DUI_Root = go.AddComponent<UIPanel>();
            }
        }

        public override void Release()
        {
            base.Release();

            if (null != _3DUI_Root)
            {
                // DestroyImmediate removes the GameObject at once, so the null assignment below
                // cannot leave a half-destroyed root referenced.
                Object.DestroyImmediate(_3DUI_Root.gameObject);
            }
            _3DUI_Root = null;


            Instance = null;
        }

        public override void UpdateEx(float timeDelta)
        {
        }
        #endregion
    }
}
