/*
 * Draws one battle-deck tab. Selection and lock state choose one of three background sprites.
 * SetLockState and SetPlayState switch between the lock icon and a play icon chosen by dungeon
 * type. Other setters toggle the completion group, the guide alarm and input. The guide alarm
 * group is optional and is null-checked everywhere it is used.
 */
using ExcelData;
using NetCommon;
using Utility;
using UI;
using UnityEngine;

namespace UI
{
	public class UIWidget_BattleDeck_TabButton : UIWidgetBase
	{
		[SerializeField]
		private UIButton _Button_Select;		// 선택 버튼.

		[SerializeField]
		private UISprite _Sprite_Background;

		[SerializeField]
		private UISprite _Sprite_Background_Selected;

		[SerializeField]
		private UISprite _Sprite_Background_Locked;

		[SerializeField]
		private UILabel _Label_Name;

		[SerializeField]
		private UISprite _Sprite_Icon_Lock;

		[SerializeField]
		private UISprite _Sprite_Icon_Play;
		
		[SerializeField]
		private GameObject	_Group_IndunResultState;

		[SerializeField]
		private GameObject _Group_GuideAlarm;

		// 초기화.
		protected override void OnAwakeUI() 
		{
			// The alarm starts hidden, and only SetGuideAlarm shows it.
			if ( null != _Group_GuideAlarm ) {
				_Group_GuideAlarm.SetActive( false );
			}
		}

		// 내용 갱신.
		public override void UpdateUI()
		{

		}

		public void SetSelected( bool s, bool isLock )
		{
			// When selected, only the selected background shows and isLock is ignored; otherwise
			// exactly one of the locked or normal backgrounds shows.
			if ( s ) {
				_Sprite_Background_Selected.gameObject.SetActive( true );
				_Sprite_Background_Locked.gameObject.SetActive( false );
				_Sprite_Background.gameObject.SetActive( false );
			}
			else {
				_Sprite_Background_Selected.gameObject.SetActive( false );
				_Sprite_Background_Locked.gameObject.SetActive( false );
				_Sprite_Background.gameObject.SetActive( false );

				if ( isLock ) {
					_Sprite_Background_Locked.gameObject.SetActive( true );
				}
				else {
					_Sprite_Background.gameObject.SetActive( true );
				}
			}

		}

		public bool IsSelected()
		{
			// activeInHierarchy is false whenever the tab or a parent is inactive, so a hidden tab
			// reads as unselected.
			return _Sprite_Background_Selected.gameObject.activeInHierarchy;
		}

		public void SetEnableButton( bool e )
		{
			// Turning off the collider stops clicks, and the children are dimmed to half alpha.
			collider.enabled = e;
			Utililty.SetAlphaChild( gameObject.gameObject, e ? 1.0f : 0.5f );
		}

		public void SetName( string name )
		{
		}

		public void SetIndunComplete( bool b )
		{
			_Group_IndunResultState.SetActive(b);
		}
		
		public void SetGuideAlarm( bool e )
		{
			if ( null != _Group_GuideAlarm ) {
				_Group_GuideAlarm.SetActive( e );
			}
		}

		public bool IsGuideAlarm()
		{
			if ( null != _Group_GuideAlarm ) {
				return _Group_GuideAlarm.gameObject.activeInHierarchy;
			}
			return false;
		}

		public void SetLockState()
		{
			// Shows the lock icon and hides the play icon; SetPlayState does the reverse.
			_Sprite_Icon_Lock.gameObject.SetActive( true );
			_Sprite_Icon_Play.gameObject.SetActive( false );
		}

		public void SetPlayState( int indunID )
		{
			// An ID of 0 falls back to dungeon 1.
			if ( indunID == 0 ) {
				indunID = 1;
			}
			Data_StageInstanceDungeon data_dungeon = DataManager.Data_StageInstanceDungeon.Find( indunID );
			// An unknown dungeon leaves both icons as they were.
			if ( data_dungeon == null ) {
				return;
			}

			_Sprite_Icon_Lock.gameObject.SetActive( false );
			_Sprite_Icon_Play.gameObject.SetActive( true );

			// Each listed dungeon type has its own sprite; a type not listed keeps the previous
			// sprite name.
			if ( data_dungeon.DungeonType == DungeonType.Normal ) {
				_Sprite_Icon_Play.spriteName = "deckstate_type1";
			}
			else if ( data_dungeon.DungeonType == DungeonType.Arena ) {
				_Sprite_Icon_Play.spriteName = "deckstate_type2";
			}
			else if ( data_dungeon.DungeonType == DungeonType.Mining ) {
				_Sprite_Icon_Play.spriteName = "deckstate_type3";
			}
			else if ( data_dungeon.DungeonType == DungeonType.Farming ) {
				_Sprite_Icon_Play.spriteName = "deckstate_type4";
			}
			else if ( data_dungeon.DungeonType == DungeonType.Training ) {
				_Sprite_Icon_Play.spriteName = "deckstate_type5";
			}
			else if ( data_dungeon.DungeonType == DungeonType.Boss ) {
				_Sprite_Icon_Play.spriteName = "deckstate_type6";
			}
			else if ( data_dungeon.DungeonType == DungeonType.Hero ) {
				_Sprite_Icon_Play.spriteName = "deckstate_type7";
			}
			else if ( data_dungeon.DungeonType == DungeonType.Arcade ) {
				_Sprite_Icon_Play.spriteName = "deckstate_type8";
			}
			_Sprite_Icon_Play.SetDirty();
		}
	}
}
