/*
 * Draws one arena ranking row with name, battle power and summoner icon. The top three ranks are
 * marked with sprites and all others with a number.
 */
using UnityEngine;

namespace UI
{
    public class UIWidget_Slot_Arena_RankingInfo : UIWidgetBase
    {
        /// <summary>
        /// Indexed by rank minus one, so element 0 is for rank 1.
        /// </summary>
        [SerializeField] private UISprite[] _Sprite_Ranking;
        [SerializeField] private UILabel _Label_Ranking;

        [SerializeField] private UISprite _Sprite_Icon;
        [SerializeField] private UISprite _Sprite_Selected;
        [SerializeField] private UILabel _Label_Name;
        [SerializeField] private UILabel _Label_Power;

        NetCommon.ArenaRankInfo _Info;

        public void InitSlot(NetCommon.ArenaRankInfo info)
        {
            _Info = info;

            UpdateUI();
        }

        /// <summary>
        /// Does nothing, so the row keeps its last content.
        /// </summary>
        public void InitEmpty()
        {
           
        }

        public override void UpdateUI()
        {
            _Label_Name.text = _Info.NickName;

            _Label_Power.text = string.Format(ExcelData.DataManager.GetString("IDS_ARENAPOPUP5_title_2"), _Info.BattlePower); ;

            _Sprite_Icon.spriteName = _Info.SummonerType.ToString();

            // Rank 5 hides every sprite and shows "5" in the label. Rank 2 hides the label and
            // activates only element 1. A rank of 0 or below matches no sprite and also hides the
            // label.
            if(_Info.Rank > 3)
            {
                for(int i=0; i< _Sprite_Ranking.Length; ++i)
                {
                    _Sprite_Ranking[i].gameObject.SetActive(false);
                }

                _Label_Ranking.gameObject.SetActive(true);

                _Label_Ranking.text = _Info.Rank.ToString();
            }
            else
            {
                _Label_Ranking.gameObject.SetActive(false);

                for (int i = 0; i < _Sprite_Ranking.Length; ++i)
                {
                    _Sprite_Ranking[i].gameObject.SetActive((i+1) == _Info.Rank);
                }


            }
           
        }

    
    }
}
