/*
 * Shows the result of an arena match for one deck, given the server's completion reply.
 * InitDeckInfo must run first: it stores the reply, totals both coin rewards into one pot, then
 * starts two animations. The first fills the summoner exp bar over ten steps, 0.1 s apart. The
 * second counts the winner's share out of the pot, and then the loser's share. Both coin steps
 * rewrite the shared pot label.
 */
namespace UI
{
    using ExcelData;
    using InGame;
    using NetCommon;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_BattleDeck/UIDialog_BattleDeck_ArenaComplete")]
    public class UIDialog_BattleDeck_ArenaComplete : UIDialogBase
    {
        private DeckInfo _DeckInfo;

        [SerializeField]
        private UIWidget_BattleDeck_ArenaCompleteSlot _Slot_User;

        [SerializeField]
        private UIWidget_BattleDeck_ArenaCompleteSlot _Slot_Opponent;

        [SerializeField]
        private UILabel _Label_Coin;

        [SerializeField]
        private UILabel _Label_RewardExp;

        [SerializeField]
        private UILabel _Label_SummonerName;

        [SerializeField]
        private UIProgressBar _Progress_ExpCurrent;

        [SerializeField]
        private UISprite _Sprite_ExpResult;

        private S2C_Arena_Complete _Res;

        private RPG_Player _RpgPlayer;

        private int _CoinTotal;

        public void InitDeckInfo(DeckInfo deckInfo, S2C_Arena_Complete res)
        {
            this._Res = res;
            // The pot holds both sides' coins. For example, winner 300 plus loser 100 gives 400,
            // which the label shows before the count starts.
            this._CoinTotal = this._Res.CoinGetLoser + this._Res.CoinGetWinner;
            this._DeckInfo = deckInfo;
            this._RpgPlayer = Utility.Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(this._DeckInfo.ID);
            this.UpdateSummonerExp();
            this.UpdateWinner();
            this.UpdateUI();
        }

        public override void UpdateUI()
        {
            if (this._DeckInfo == null)
            {
                return;
            }

            this._Label_Coin.text = this._CoinTotal.ToString("N0");
        }

        private void UpdateWinner()
        {
            // The user's slot shows the local nickname, and the opponent's slot is given the fixed
            // text "User". Exactly one of the two slots is marked as the winner.
            this._Slot_User.InitSlot(this._Res.IsWin, NetDataContainer.UserInfo.NickName);
            this._Slot_Opponent.InitSlot(!this._Res.IsWin, "User");
            // The winner's slot animates first. Its callback gets the pot that is left and starts
            // the loser's slot from there. For example, with a pot of 400 and a winner share of
            // 300, the callback receives 100, and the loser's run counts it down to 0.
            base.StartCoroutine(this.UpdateResultEffect(this._Res.IsWin ? this._Slot_User : this._Slot_Opponent, this._CoinTotal, this._Res.CoinGetWinner, delegate (int total)
            {
                base.StartCoroutine(this.UpdateResultEffect(this._Res.IsWin ? this._Slot_Opponent : this._Slot_User, total, this._Res.CoinGetLoser, null));
            }));
        }

        /// <summary>
        /// Splits the share into ten equal float increments, one every 0.1 s. Each tick passes the
        /// slot the full pot and the amount gathered so far. The pot label shows `total` minus the
        /// amount gathered, and shows "0" instead of a negative number.
        /// </summary>
        private IEnumerator UpdateResultEffect(UIWidget_BattleDeck_ArenaCompleteSlot target, int total, int get, Action<int> onComplete)
        {
            int step = 10;
            int coinAdd = get;
            float deltaCoin = (float)coinAdd / (float)step;
            float curCoin = 0f;
            WaitForSeconds wait = new WaitForSeconds(0.1f);
            for (int i = 0; i < step; i++)
            {
                curCoin += deltaCoin;
                target.UpdateCoin(this._CoinTotal, (int)curCoin);
                int remain = total - (int)curCoin;
                if (remain < 0)
                {
                    this._Label_Coin.text = "0";
                }
                else
                {
                    this._Label_Coin.text = remain.ToString("N0");
                }
                yield return wait;
            }
            if (onComplete != null)
            {
                // Hands on the pot left after this slot's share, so the next slot starts counting
                // from it.
                onComplete(total - get);
            }
            yield break;
        }

        private void UpdateSummonerExp()
        {
            // Started by name as a string, so it runs on its own, in parallel with the coin
            // animations.
            base.StartCoroutine("ExpUp");
        }

        private IEnumerator ExpUp()
        {
            int step = 10;
            int expStart = Contents_BattleDeck.SummonerExpBefore;
            // The gain is the current exp minus the value saved before the battle, and it is shown
            // once as "+gain".
            int expAdd = NetDataContainer.UserInfo.Exp - Contents_BattleDeck.SummonerExpBefore;
            float deltaExp = (float)expAdd / (float)step;
            this._Label_RewardExp.text = string.Format("+{0}", expAdd);

            float curExp = 0f;
            WaitForSeconds wait = new WaitForSeconds(0.1f);
            for (int i = 0; i < step; i++)
            {
                curExp += deltaExp;
                // The level is worked out again from the animated exp on every step, so the title
                // and the bar follow a level-up in the middle of the animation.
                int lv = DataManager.GetSummonerLv(expStart + (int)curExp);
                this._Label_SummonerName.text = string.Format(DataManager.GetString("IDS_RESULT_title_2"), lv);
                Data_LvUpSummoner curLvData = DataManager.Data_LvUpSummoner.Find(lv);
                Data_LvUpSummoner nextLvData = DataManager.Data_LvUpSummoner.Find(lv + 1);
                // When no row exists for the next level, the player is at the last level. The loop
                // stops and the bar keeps its previous value.
                if (nextLvData == null)
                {
                    break;
                }
                // This is the position inside the current level's span. For example, with level
                // start 1000, next level 1500 and animated exp 1200, the fill is 200/500 = 0.4.
                float cur = (float)expStart + curExp - (float)curLvData.Exp;
                float max = (float)nextLvData.Exp - (float)curLvData.Exp;
                this._Progress_ExpCurrent.value = cur / max;
                // The result fill uses the final exp within the current level, capped at the
                // current level's span.
                float resultCur = Mathf.Min(max, (float)NetDataContainer.UserInfo.Exp - (float)curLvData.Exp);
                this._Sprite_ExpResult.fillAmount = resultCur / max;
                yield return wait;
            }
            yield break;
        }
    }
}
