/*
 * Lets a user view and edit the locally held player data in NetDataContainer (heroes, decks,
 * tactics and items) and keeps that data as JSON in PlayerPrefs. The constructor restores the
 * saved toggles and, when all four JSON strings are present, replaces the container contents.
 * After that, OnGUI draws a window each frame whose sections edit the container objects in place.
 * SetDefault rebuilds the data from the ExcelData tables, SavePlayInfo writes it back under the
 * same keys LoadPlayInfo reads, and CheckGameData checks that decks and heroes agree with each
 * other and with the tables.
 */
using UnityEngine;
using System.Collections.Generic;
using NetCommon;

namespace ToolUI
{
	public class ToolUI_GameSetting : ToolUI_Base
	{
		/// <summary>
		/// These are public statics that only the toggles in OnGUI_SystemInfo set here. Like
		/// randomSeedStatic, they are not stored in PlayerPrefs, so they return to their
		/// initializers on each run.
		/// </summary>
		public static bool isBurningMode =false;
		public static bool resetUnitHP =false;
		public ToolUI_GameSetting()
		{
			// Loading here means the toggles and container data match the saved state before the
			// window is first drawn.
			LoadPlayInfo();
		}

		/// <summary>
		/// GUILayout.BeginScrollView returns the new scroll offset, so it must be kept across
		/// frames or the view snaps back to the top.
		/// </summary>
		private Vector2 scroll1;
		/// <summary>
		/// These defaults are overwritten at once by LoadPlayInfo.
		/// </summary>
		private bool logEnable = true;
		private bool soundEnable = true;
		private bool profileEnable = true;

		public static bool randomSeedStatic = true;

		/// <summary>
		/// Black at 10% alpha, used as the background of each hero box.
		/// </summary>
		Color crGrayAlpha = new Color(0f, 0f, 0f, 0.1f);

		void LoadPlayInfo()
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run all three flags
			// become false and the global volume is set to 0.
			this.logEnable = PlayerPrefs.GetInt("log") == 1;
			this.soundEnable = PlayerPrefs.GetInt("sound") == 1;
			this.profileEnable = PlayerPrefs.GetInt("profile") == 1;
			GameApplication.LogRPGMessage = this.logEnable;
			AudioController.SetGlobalVolume(this.soundEnable ? 1 : 0);
	
			string strHeroList = PlayerPrefs.GetString("heroList");
			string strSlotList = PlayerPrefs.GetString("deckSlotList");
			string strTList = PlayerPrefs.GetString("tacticSlotList");
			string strRuneList = PlayerPrefs.GetString("runeSlotList");
			// All four strings must be non-empty; if any is missing the container is left
			// untouched, so a partial save never gets mixed with existing data.
			if (string.IsNullOrEmpty(strHeroList) || string.IsNullOrEmpty(strTList) 
				|| string.IsNullOrEmpty(strRuneList) || string.IsNullOrEmpty(strSlotList) )
			{
				return;
			}
			else
			{
				Hero_InfoList heroData = NetDataContainer.Hero_InfoList;
				Deck_InfoList heroDeck = NetDataContainer.Deck_InfoList;
				Tactic_InfoList tacticData = NetDataContainer.Tactic_InfoList;
				Item_InfoList itemData = NetDataContainer.Item_InfoList;

				// The hero, deck and item lists are cleared and refilled in place, which keeps the
				// same list objects inside the container.
				heroData.HeroList.Clear();
				heroData.HeroList.AddRange(Newtonsoft.Json.JsonConvert.DeserializeObject<HeroInfo[]>(strHeroList));

				heroDeck.DeckInfoList.Clear();
				heroDeck.DeckInfoList.AddRange(Newtonsoft.Json.JsonConvert.DeserializeObject<DeckInfo[]>(strSlotList));

				// Tactics are saved as the whole Tactic_InfoList object, including SlotList, so
				// the whole object is replaced here instead of just its list.
				NetDataContainer.Tactic_InfoList = Newtonsoft.Json.JsonConvert.DeserializeObject<Tactic_InfoList>(strTList);
		
				itemData.InfoList.Clear();
				itemData.InfoList.AddRange(Newtonsoft.Json.JsonConvert.DeserializeObject<ItemInfo[]>(strRuneList));
			}
		}

		/// <summary>
		/// Replaces heroes, tactics and decks with one entry per table row at level 1, building
		/// each deck from the fresh hero list. Items are not touched.
		/// </summary>
		static void SetDefault()
		{
			Hero_InfoList heroData = NetDataContainer.Hero_InfoList;
			heroData.HeroList.Clear();

			var heroEnum = ExcelData.DataManager.Data_UnitHero.GetEnumerator();
			while(heroEnum.MoveNext())
			{
				ExcelData.Data_UnitHero excelData = (ExcelData.Data_UnitHero)heroEnum.Value;

				HeroInfo hero = new HeroInfo();
				hero.ID = excelData.Id;
				hero.LV = 1;

				// This reads Equip[0] to Equip[3], so each hero row needs at least four equipment
				// entries.
				for(int i = 0; i < 4; ++i)
				{
					EquipInfo equip = new EquipInfo();
					equip.ID = excelData.Equip[i];
					equip.EnchantGrade = 0;
					hero.EquipInfoList.Add(equip);
				}


				heroData.HeroList.Add(hero);
			}

			Tactic_InfoList tacticData = NetDataContainer.Tactic_InfoList;
			tacticData.InfoList.Clear();
			// slotList collects the first four tactic IDs in table order for tacticData.SlotList.
			List<int> slotList = new List<int>();
			var tacticEnum = ExcelData.DataManager.Data_SkillTactic.GetEnumerator();
			while(tacticEnum.MoveNext())
			{
				ExcelData.Data_SkillTactic excelData = (ExcelData.Data_SkillTactic)tacticEnum.Value;

				TacticInfo tactic = new TacticInfo();
				tactic.ID = excelData.Id;
				tactic.LV = 1;
				
				tacticData.InfoList.Add(tactic);

				if (slotList.Count < 4)
					slotList.Add(excelData.Id);
			}
			// OnGUI_TacticList edits exactly four slots, so the tactic table needs at least four
			// rows for this array to be long enough.
			tacticData.SlotList = slotList.ToArray();

			Deck_InfoList heroDeck = NetDataContainer.Deck_InfoList;
			heroDeck.DeckInfoList.Clear();

			// This builds decks 0 to 3. Random.Range(0,100) returns 0 to 99 and only 51 to 99
			// pass, so each hero is picked with a 49% chance until four are taken. A deck may end
			// up empty, and each click gives different decks.
			for (int i = 0; i < 4; ++i)
			{
				DeckInfo deckInfo = new DeckInfo();
				deckInfo.ID = i;
				
				List<int> heroIDs = new List<int>();
				foreach (HeroInfo heroInfo in heroData.HeroList)
				{
					if (heroIDs.Count < 4 && Random.Range(0,100) > 50)
					{
						heroIDs.Add(heroInfo.ID);
					}
				}

				deckInfo.HeroIdList = heroIDs.ToArray();

				heroDeck.DeckInfoList.Add(deckInfo);

				// make default data
				var instance =  ExcelData.DataManager.Data_StageInstanceDungeon.GetEnumerator();
				// Every deck gets one Deck_IndunInfo for each dungeon row, each starting at stage
				// 1.
				while(instance.MoveNext())
				{
					ExcelData.Data_StageInstanceDungeon excelData = instance.Value as ExcelData.Data_StageInstanceDungeon;

					Deck_IndunInfo info = new Deck_IndunInfo();
					info.IndunID = excelData.Id;
					info.RecentStageID = 1;

					deckInfo.Deck_IndunInfoList.Add(info);
				}
			}

		}

		/// <summary>
		/// The keys and shapes must match LoadPlayInfo: three lists are serialized, but tactics are
		/// serialized as the whole Tactic_InfoList.
		/// </summary>
		public static void SavePlayInfo()
		{
			string strHeroList = Newtonsoft.Json.JsonConvert.SerializeObject(NetDataContainer.Hero_InfoList.HeroList);
			string strSlotList = Newtonsoft.Json.JsonConvert.SerializeObject(NetDataContainer.Deck_InfoList.DeckInfoList);
			string strTList = Newtonsoft.Json.JsonConvert.SerializeObject(NetDataContainer.Tactic_InfoList);
			string strRuneList = Newtonsoft.Json.JsonConvert.SerializeObject(NetDataContainer.Item_InfoList.InfoList);

			PlayerPrefs.SetString("heroList", strHeroList);
			PlayerPrefs.SetString("deckSlotList", strSlotList);
			PlayerPrefs.SetString("tacticSlotList", strTList);
			PlayerPrefs.SetString("runeSlotList", strRuneList);

			
		}

		protected override void OnGUI(Rect windowRect)
		{
			// The window ID comes from a fixed string's hash, so it is the same every frame within
			// a run. Escape quits the application while this window is shown.
			GUI.Window("OnGUI_Window".GetHashCode(), windowRect, OnGUI_Window, "Game Setting");

			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		void OnGUI_Window(int windowID)
		{
			Utility.GUI.ScreenMatrix(480, 800);

			scroll1 = GUILayout.BeginScrollView(scroll1);
			GUILayout.BeginVertical();
			
			{
				GUI.backgroundColor = Color.green;
				// This overwrites any edits in the container at once. Nothing is written to
				// PlayerPrefs until SavePlayInfo is called.
				if (GUILayout.Button("기본값 셋팅"))
				{
					SetDefault();
				}
			}
			GUI.backgroundColor = Color.white;
			


			// The call order sets the top-to-bottom order of the sections inside the scroll view.
			OnGUI_SystemInfo();
			OnGUI_BattleDeckInfo();
			OnGUI_HeroList();
			OnGUI_TacticList();		
			
			OnGUI_RuneList();

			GUILayout.EndVertical();
			GUILayout.EndScrollView();
		}
			
		void OnGUI_SystemInfo()
		{
			GUI.backgroundColor = Color.green;
			GUILayout.BeginHorizontal("box");
			GUI.backgroundColor = Color.white;

			//log on off 
			bool v = GUILayout.Toggle(logEnable, "로그");
			// Each toggle writes to prefs only when its value changes, not on every repaint.
			if (v != this.logEnable)
			{
				this.logEnable = v;
				PlayerPrefs.SetInt("log", this.logEnable ? 1 : 0);

				GameApplication.LogRPGMessage = this.logEnable;
				if (this.logEnable)
				{
					// Unlike LoadPlayInfo, which only sets the flag, a change here also shows or
					// hides the logger at once.
					Utility.Singleton<InGame.GameManagerInterface>.Instance.ShowLogger();
				}
				else
				{
					Utility.Singleton<InGame.GameManagerInterface>.Instance.HideLogger();
				}
			}

			//sound on off
			v = GUILayout.Toggle(soundEnable, "소리");
			if (v != this.soundEnable)
			{
				this.soundEnable = v;
				PlayerPrefs.SetInt("sound", this.soundEnable ? 1 : 0);
				AudioController.SetGlobalVolume(this.soundEnable ? 1 : 0);
			}

			//profile on off
			v = GUILayout.Toggle(profileEnable, "성능정보");
			if (v != this.profileEnable)
			{
				this.profileEnable = v;
				PlayerPrefs.SetInt("profile", this.profileEnable ? 1 : 0);
			}
			
			//HP reset on off
			v = GUILayout.Toggle(resetUnitHP, "HP리셋");
			// The last three toggles change only static fields and are not stored in PlayerPrefs.
			if (v != resetUnitHP)
			{
				resetUnitHP = v;
			}
			
			v = GUILayout.Toggle(isBurningMode, "불타는모드");
			if(v != isBurningMode)
			{
				isBurningMode = v;
			}
			
			v = GUILayout.Toggle(randomSeedStatic, "랜덤시드고정");
			if(v != randomSeedStatic)
			{
				randomSeedStatic = v;
			}

			GUILayout.EndHorizontal();
		}
		
		void OnGUI_BattleDeckInfo()
		{
			GUI.backgroundColor = Color.green;
			GUILayout.BeginVertical("box", GUILayout.Height(300));
			GUI.backgroundColor = Color.white;
				GUILayout.Label("전투덱 리스트");
			


			Deck_InfoList heroDeck = NetDataContainer.Deck_InfoList;
			foreach (DeckInfo deckInfo in heroDeck.DeckInfoList)
			{
				GUILayout.BeginVertical("box");

				GUILayout.BeginHorizontal();
				GUILayout.Label("덱아이디");
				// Fields are re-parsed on every GUI pass, so text that is not a number is stored
				// as 0 at once.
				deckInfo.ID = ParseField(GUILayout.TextField(deckInfo.ID.ToString()));
				GUILayout.EndHorizontal();

				GUILayout.Label("히어로 리스트");
				GUILayout.BeginHorizontal();


				for(int i =0; i < deckInfo.HeroIdList.Length; ++i)
				{
					deckInfo.HeroIdList[i] = ParseField(GUILayout.TextField(deckInfo.HeroIdList[i].ToString()));
				}
				

				GUILayout.EndHorizontal();
				GUILayout.Label("던전아이디");
				
				deckInfo.IndunID = ParseField(GUILayout.TextArea(deckInfo.IndunID.ToString()));
				
				GUILayout.Label("시작 스테이지");
				
				int recentStageNum = ParseField(GUILayout.TextArea(deckInfo.RecentStageID.ToString()));
				if (recentStageNum != deckInfo.RecentStageID)
				{
					// RecentStageID is changed only through SetRecentStageID, with the deck's
					// current IndunID, and only when the typed value differs.
					deckInfo.SetRecentStageID(deckInfo.IndunID, recentStageNum);
				}
	
				GUI.backgroundColor = Color.red;
				// Removing an item invalidates the foreach, so the code closes the deck box and
				// the outer box to keep Begin/End balanced, then returns. The add-deck button is
				// skipped for that pass.
				if(GUILayout.Button("덱제거"))
				{
					heroDeck.DeckInfoList.Remove(deckInfo);
					GUILayout.EndVertical();
					GUILayout.EndVertical();

					return;
				}
				GUI.backgroundColor = Color.white;
				GUILayout.EndVertical();
			}
			

			GUI.backgroundColor = Color.green;
			if(GUILayout.Button("덱추가"))
			{
				heroDeck.DeckInfoList.Add(new DeckInfo());
			}

			GUI.backgroundColor = Color.white;
			GUILayout.EndVertical();
		}	
		
		void OnGUI_TacticList()
		{
			Tactic_InfoList tacticData = NetDataContainer.Tactic_InfoList;

			if(tacticData == null)
			{
				return;
			}


			GUI.backgroundColor = Color.yellow;
			GUILayout.BeginVertical("box");
			GUI.backgroundColor = Color.white;




			GUILayout.BeginHorizontal("box");
			GUILayout.Label("택틱 슬롯");
			// Indexes 0 to 3 directly, so SlotList must hold at least four entries.
			for (int i = 0; i < 4; ++i)
			{
				tacticData.SlotList[i] = ParseField(GUILayout.TextField(tacticData.SlotList[i].ToString()));
			}
			GUILayout.EndHorizontal();

			GUILayout.Label("택틱 리스트");
			for( int i = 0; i < tacticData.InfoList.Count; ++i)
			{
				TacticInfo tacticInfo = tacticData.InfoList[i];
				
				GUILayout.BeginHorizontal("box");
				GUILayout.Label("아이디");
				tacticInfo.ID = ParseField(GUILayout.TextField(tacticInfo.ID.ToString()));
				
				GUILayout.Label("레벨");
				tacticInfo.LV = ParseField(GUILayout.TextField(tacticInfo.LV.ToString()));

				GUI.backgroundColor = Color.red;
				// This uses the same remove-then-return pattern: the row and the section box are
				// closed before leaving, because the list has changed.
				if(GUILayout.Button("제거"))
				{
					tacticData.InfoList.Remove(tacticInfo);
					GUILayout.EndHorizontal();
					GUILayout.EndVertical();
					
					return;
				}
				GUI.backgroundColor = Color.white;
				
				GUILayout.EndHorizontal();

			}


			GUI.backgroundColor = Color.green;
			if(GUILayout.Button("택틱추가"))
			{
				tacticData.InfoList.Add(new TacticInfo());
			}
			GUI.backgroundColor = Color.white;

			GUILayout.EndVertical();
		}
		void OnGUI_RuneList()
		{
			Item_InfoList itemData = NetDataContainer.Item_InfoList;

			if (itemData == null)
			{
				return;
			}

			GUI.backgroundColor = Color.yellow;
			GUILayout.BeginVertical("box");
			GUI.backgroundColor = Color.white;
			
			GUILayout.Label("각성룬 리스트");



			for( int i = 0; i < itemData.InfoList.Count; ++i)
			{
			}
			

			GUILayout.EndVertical();
		}

		void OnGUI_HeroList()
		{
			Hero_InfoList heroData = NetDataContainer.Hero_InfoList;

			GUI.backgroundColor = Color.cyan;
			GUILayout.BeginVertical("box");
			GUI.backgroundColor = Color.white;

			GUILayout.Label("히어로 List");


			GUI.backgroundColor = Color.white;
			foreach (HeroInfo heroInfo in heroData.HeroList)
			{
				if(heroInfo == null)
				{
					continue;
				}

				// OnGUIHeroInfo closes its own groups and returns true when its delete button is
				// pressed. The loop stops at once because the list has just been changed.
				if(this.OnGUIHeroInfo(heroInfo))
				{
					heroData.HeroList.Remove(heroInfo);
					break;
				}	
			}
			

			GUILayout.BeginHorizontal();
			this.newHeroID = GUILayout.TextField(this.newHeroID);

			// The button is drawn only while the field has text, and the && short-circuits, so the
			// lookup runs only on a click. Unlike the other fields this one uses int.Parse, so the
			// text must be a valid integer then. An ID already in HeroList or missing from
			// Data_UnitHero adds nothing.
			if (!string.IsNullOrEmpty(newHeroID) && GUILayout.Button("+") && heroData.Find(int.Parse(newHeroID)) == null)
			{
				ExcelData.Data_UnitHero excelData= ExcelData.DataManager.Data_UnitHero.Find(int.Parse(newHeroID));

				if (excelData != null)
				{
					HeroInfo heroInfo = new HeroInfo();
					heroInfo.ID = int.Parse(newHeroID);
					heroInfo.LV = 1;
					for (int i = 0; i < 4; ++i)
					{
						EquipInfo equipInfo = new EquipInfo();
						equipInfo.ID = excelData.Equip[i];
						equipInfo.EnchantGrade = 0;
						heroInfo.EquipInfoList.Add(equipInfo);
					}
					heroData.HeroList.Add(heroInfo);
				}
 
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}
		
		/// <summary>
		/// This holds the text of the add-hero field across frames.
		/// </summary>
		string newHeroID = "0";

		// An empty or non-numeric field reads as 0, so a field can be cleared and typed again.
		static int ParseField(string text)
		{
			int value;
			int.TryParse(text, out value);
			return value;
		}
		
		//Fc Data Info (return true -> Delete Info)
		bool OnGUIHeroInfo(HeroInfo info)
		{
			// A null entry returns false, so the caller never removes it.
			if(info == null)
			{
				return false;
			}

			GUI.backgroundColor = crGrayAlpha;
			GUILayout.BeginVertical("box");
			GUI.backgroundColor = Color.white;
			
			GUILayout.BeginHorizontal();

			GUI.backgroundColor = Color.yellow;
			GUILayout.Label("히어로 아이디  :  "  + info.ID, "box");
			GUI.backgroundColor = Color.white;


			GUILayout.Label("레벨", GUILayout.Width(50));
			info.LV = ParseField(GUILayout.TextField(info.LV.ToString(), GUILayout.Width(50)));
			
			GUILayout.Label("환생", GUILayout.Width(50));
			info.Reincarnation = ParseField(GUILayout.TextField(info.Reincarnation.ToString(), GUILayout.Width(50)));

			GUI.backgroundColor = Color.red;
			// The row and the outer box are closed before returning true, because the caller skips
			// the rest of this method's layout.
			if(GUILayout.Button("X", GUILayout.Width(50)))
			{
				GUILayout.EndHorizontal();
				GUILayout.EndVertical();
				return true;
			}
			GUI.backgroundColor = Color.white;

			GUILayout.EndHorizontal();
			

			GUILayout.BeginVertical("box");
			GUILayout.Label("장비", GUILayout.Width(50));
			// Equipment entries are edited in place, one row each, for however many the hero
			// holds.
			for(int i =0; i < info.EquipInfoList.Count; ++i)
			{
				GUILayout.BeginHorizontal();
				EquipInfo equipInfo = info.EquipInfoList[i];
				GUILayout.Label("아이디", GUILayout.Width(50));
				equipInfo.ID = ParseField(GUILayout.TextField(equipInfo.ID.ToString(), GUILayout.Width(50)));
				
				GUILayout.Label("강화", GUILayout.Width(50));
				equipInfo.EnchantGrade = ParseField(GUILayout.TextField(equipInfo.EnchantGrade.ToString(), GUILayout.Width(50)));
				
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();

			GUILayout.BeginVertical("box");
			GUILayout.BeginHorizontal();
			GUILayout.Label("룬 시리얼 넘버");
			// RuneSNList may be null, and then its row is left empty.
			if (info.RuneSNList != null )
			{
				for(int i=0; i < info.RuneSNList.Length; ++i)
				{
					long l = info.RuneSNList[i];
					// RuneSNList holds longs, but each field is parsed as int, so serial numbers
					// beyond the int range read as 0 here.
					info.RuneSNList[i] = ParseField(GUILayout.TextField(info.RuneSNList[i].ToString(), GUILayout.Width(30)));
				}
			}

			GUILayout.EndHorizontal();
			GUILayout.EndVertical();

			
			GUILayout.EndVertical();
			return false;
		}

		void OnGUIHeroEquipInfo(EquipInfo info)
		{

		}

		/// <summary>
		/// Returns false at the first problem after logging it, otherwise true. Every positive hero
		/// ID in every deck must exist in HeroList, and IDs of 0 or less count as empty slots. Then
		/// every non-null hero must exist in Data_UnitHero, and its table skills must pass the
		/// checks below. For example, a deck [3,0,7] with heroes {3} skips 0, fails on 7, and
		/// returns false.
		/// </summary>
		public static bool CheckGameData()
		{
			Hero_InfoList heroData = NetDataContainer.Hero_InfoList;
			Deck_InfoList heroDeck = NetDataContainer.Deck_InfoList;
			


			foreach (DeckInfo deckInfo in heroDeck.DeckInfoList)
			{
				foreach (int heroID in deckInfo.HeroIdList)
				{
					if (heroID <= 0)
					{
						continue;
					}


					// FindIndex returns -1 when no hero has that ID.
					int index = heroData.HeroList.FindIndex((HeroInfo obj) =>
					                                        {
						return obj.ID == heroID;
					});

					if (index < 0)
					{
						Debug.LogError(string.Format("Hero Slot Data id {0} Cant find in HeroList", heroID));
						return false;
					}
				}
			}

			foreach (HeroInfo heroInfo in heroData.HeroList)
			{
				
				if (heroInfo == null)
				{
					continue;
				}

				ExcelData.Data_UnitHero excelData = ExcelData.DataManager.Data_UnitHero.Find(heroInfo.ID);
				
				if (excelData == null)
				{
					Debug.LogError(string.Format("Hero Data {0} Cant find", heroInfo.ID));
					return false;
				}

				var isCheckedDefaultSkill = false;
				// Skill IDs of 0 or less are skipped. Any other ID must resolve to a Unit-type
				// skill, and at least one of them must be UnitDefault. For example, skills
				// [0,12,15] where 12 is Unit/UnitDefault pass, while a row whose only valid skills
				// are non-default fails after the loop.
				foreach (int skillID in excelData.Skill)
				{
					if (skillID <= 0)
					{
						continue;
					}


					ExcelData.Data_SkillUnit skillExcelData = ExcelData.DataManager.GetSkill<ExcelData.Data_SkillUnit>(skillID);

					if (skillExcelData == null)
					{
						Debug.LogError(string.Format("Skill Data id:{0}, Cant find", skillID));
						return false;
					}

					if (skillExcelData.SkillType != ExcelData.SkillType.Unit)
					{
						Debug.LogError(string.Format("Skill Data id:{0}, is not normal skill Type", skillID));
						return false;
					}

					if (skillExcelData.UnitSkillType == ExcelData.UnitSkillType.UnitDefault)
					{
						isCheckedDefaultSkill = true;
					}
				}

				if (!isCheckedDefaultSkill)
				{
					Debug.LogError(string.Format("Hero {0} Default Skill Cant find", heroInfo.ID));
					return false;	
				}

			}

						


			

			return true;
		}
	}
}
