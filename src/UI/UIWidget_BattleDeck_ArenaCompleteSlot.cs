/*
 * Shows one player's arena result row: InitSlot sets the win or lose sprite and nickname and
 * clears the coin label and bar, then UpdateCoin fills them in.
 */
using System;
using UnityEngine;
using NetCommon;

namespace UI
{
    public class UIWidget_BattleDeck_ArenaCompleteSlot : UIWidgetBase
    {
        [SerializeField]
        private UISprite                            _Sprite_Win;
        [SerializeField]
        private UISprite                            _Sprite_Lose;
        [SerializeField]
        private UISprite                            _Sprite_Icon;
        [SerializeField]
        private UILabel                             _Label_Nickname;
        [SerializeField]
        private UILabel                             _Label_Coin;
        [SerializeField]
        private UIProgressBar                       _Progress_Outcome;
        
        #region Initialize
        /// <summary>
        /// Exactly one of the win and lose sprites is active after this call.
        /// </summary>
        public void InitSlot(bool isWin, string nickName)
        {
            _Sprite_Win.gameObject.SetActive(isWin);
            _Sprite_Lose.gameObject.SetActive(!isWin);

            _Label_Nickname.text = nickName;
            _Label_Coin.text = string.Empty;
            _Progress_Outcome.value = 0f;
        }
        
        /// <summary>
        /// The bar is getCoin divided by totalCoin as floats, so 30 of 120 gives 0.25. The label
        /// shows only getCoin.
        /// </summary>
        public void UpdateCoin(int totalCoin, int getCoin)
        {
            float progress = (float)getCoin / (float)totalCoin;

            _Label_Coin.text = getCoin.ToString();
            _Progress_Outcome.value = progress;
        }
        
        #endregion

        #region ContentsEvent
        
        #endregion
        #region Logic Func Group
        #endregion
    }
}
