/*
 * Shows deck number badges for one dungeon on the world map. The current deck uses its own badge,
 * and each other deck takes the next entry in an array of badges, all laid out by a grid. Init
 * stores the current deck and the decks in this dungeon. UpdateUI then hides every badge and turns
 * on one badge per deck.
 */
using UnityEngine;
using System.Collections.Generic;
using NetCommon;

namespace UI
{

	/// <summary>
	/// 팀 정보를 나타내는 객체
	/// </summary>
	public class UIWidget_StageSelect_TeamInfo : UIWidgetBase
	{
		//========================================================================================================================================
		//			Member
		//========================================================================================================================================
		[SerializeField] private UISprite _Sprite_Normal;
		[SerializeField] private UIGrid _Grid;

		[SerializeField] private GameObject _Prefab_CurrentDeckTeamNumber;
		[SerializeField] private GameObject[] _Prefab_OtherDeckTeamNumber;

		private DeckInfo _CurrentDeck;
		private List<DeckInfo> _DeckList;

		//========================================================================================================================================
		//			Method
		//========================================================================================================================================

		public void Init( DeckInfo currentDeck, List<DeckInfo> deckList )
		{
			_CurrentDeck = currentDeck;
			_DeckList = deckList;

			UpdateUI();
		}

		public override void UpdateUI()
		{
			DisableAll();

			int otherDeckIndex = 0;
			// otherDeckIndex advances only when a badge is filled, so the other decks fill the
			// array from index 0 in list order.
			for( int i = 0; i < _DeckList.Count; i++ )
			{
				if( _CurrentDeck.ID == _DeckList[i].ID )
				{
					if( null != _Prefab_CurrentDeckTeamNumber )
					{
						_Prefab_CurrentDeckTeamNumber.SetActive( true );
						// Deck IDs are shown one-based, so deck ID 0 displays as 1.
						_Prefab_CurrentDeckTeamNumber.GetComponentInChildren<UILabel>().text = ( _DeckList[i].ID + 1 ).ToString();
                    }
				}
				else
				{
					if( null != _Prefab_OtherDeckTeamNumber[otherDeckIndex] )
					{
						_Prefab_OtherDeckTeamNumber[otherDeckIndex].SetActive( true );
						_Prefab_OtherDeckTeamNumber[otherDeckIndex].GetComponentInChildren<UILabel>().text = ( _DeckList[i].ID + 1 ).ToString();
						otherDeckIndex ++;
					}
				}

			}

			// Runs after the badges are toggled so the grid layout matches their new state.
			_Grid.Reposition();
		}


		/// <summary>
		/// The null checks let badge entries be left unassigned in the inspector.
		/// </summary>
		private void DisableAll()
		{
			if( null != _Prefab_CurrentDeckTeamNumber )
			{
				_Prefab_CurrentDeckTeamNumber.SetActive( false );
			}

			for( int i = 0; i < _Prefab_OtherDeckTeamNumber.Length; i++ )
			{
				if (null != _Prefab_OtherDeckTeamNumber[i])
				{
					_Prefab_OtherDeckTeamNumber[i].SetActive(false);
				}
			}
		}
	}

}
