/*
 * Draws an in-game debug panel for one RPG_Player with Unity's immediate-mode GUILayout; the
 * constructor takes the first player from GameManagerInterface, and the deck row can switch to
 * another. OnGUI always draws the main menu, whose toggle sets guiOn, and only when guiOn is true
 * does it go on to the log filter and speed slider, the hero swap, the scrolled list of both
 * teams' alive units, and the game-end and camp buttons. Fields hold control values between frames
 * because each GUILayout call returns the new value. Most kill buttons deal 1000000 damage and
 * then send Event_Unit_Death.
 */
#region 사용 네임스페이스

using UnityEngine;
using System.Collections.Generic;
using NetCommon;
using InGame;
using ExcelData;

#endregion

namespace ToolUI
{
    public class ToolUI_InGame : ToolUI_Base
    {
        /// <summary>
        /// Deck ID shown in the deck selector label; set from createInfo at construction and again
        /// whenever a deck button is pressed.
        /// </summary>
        int deckId;
        /// <summary>
        /// Player the panel acts on; OnGUI_DeckList replaces it with the result of SetRPGVisible.
        /// </summary>
        RPG_Player RPGPlayer;
        /// <summary>
        /// Rewritten by the main menu toggle every frame; false hides everything after the main
        /// menu.
        /// </summary>
        bool guiOn = false;

        /// <summary>
        /// Log search text, copied to the static AUnit.LogFilter on every frame the log row is
        /// drawn.
        /// </summary>
        string filter = string.Empty;
        /// <summary>
        /// Slider value written to Time.timeScale, ranging from 0.1 to 30; the default of 1 is
        /// normal speed.
        /// </summary>
        float gameSpeed = 1f;
        Vector2 scroll = Vector2.zero;
        /// <summary>
        /// Last known toggle states, kept so that the setters run only when a toggle actually
        /// changes.
        /// </summary>
        bool bgOn = true;
        bool effectOn = true;
        /// <summary>
        /// Raw text for the hero ID and the one-based slot; the default slot "1" maps to list index
        /// 0.
        /// </summary>
        string changeHero = string.Empty;
        string changeHeroSlot = "1";

        public ToolUI_InGame()
        {
            RPGPlayer = Utility.Singleton<GameManagerInterface>.Instance.GetRPGFirst();
            deckId = RPGPlayer.BattleInfo.createInfo.deckID;
        }

        protected override void OnGUI(Rect windowRect)
        {


            // The deck list can reassign RPGPlayer, so it is checked on every frame.
            if (null == RPGPlayer)
            {
                return;
            }


            // The main menu is drawn even when guiOn is false, so the show toggle stays reachable.
            OnGUI_MainMenu(RPGPlayer);

            if (!guiOn)
            {
                return;
            }


            GUILayout.Space(200f);
            OnGUI_Log();
            GUILayout.BeginVertical("box", GUILayout.Width(480f));
            OnGUI_HeroChange(RPGPlayer);
            OnGUITeamList(RPGPlayer);
            GUILayout.EndVertical();

            // The red tint covers both buttons in this row and is reset to white afterwards, so
            // later controls are not tinted.
            GUI.backgroundColor = Color.red;
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("게임종료"))
            {
                // Kills every alive left-team unit of every RPG player, not only the one shown.
                List<RPG_Player> rpgList = Utility.Singleton<GameManagerInterface>.Instance.RPGList;
                foreach (RPG_Player rpg in rpgList)
                {
                    List<AUnitBattle> unitList = rpg.UnitManager.GetAliveList(TeamType.Left);
                    foreach (AUnitBattle unit in unitList)
                    {
                        unit.OnDamaged(1000000);
                        unit.SendStateEvent(CharacterEventType.Event_Unit_Death, unit);
                    }
                }
            }
            if (GUILayout.Button("캠프가기"))
            {
                // Switches to camp mode, passing the current deck, dungeon and stage IDs.
                Utility.Singleton<GameManagerInterface>.Instance.PlayCampMode(RPGPlayer.DeckID, RPGPlayer.BattleInfo.stageData.IndunId, RPGPlayer.BattleInfo.stageData.StageId);
            }
            GUILayout.EndHorizontal();
            GUI.backgroundColor = Color.white;
        }

        void OnGUI_Log()
        {
            GUILayout.BeginHorizontal("box");
            GUILayout.BeginHorizontal();
            GUILayout.Label("로그 검색어");
            filter = GUILayout.TextField(filter);
            AUnit.LogFilter = filter;
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal("box");
            // During slow time the slider is not drawn and Time.timeScale is not written here.
            if (false == RPGPlayer.Timer.IsSlowTime())
            {
                GUILayout.Label("게임속도 : " + gameSpeed.ToString("N2"));
                gameSpeed = GUILayout.HorizontalSlider(gameSpeed, 0.1f, 30f, GUILayout.Width(100f));
                Time.timeScale = gameSpeed;
            }
            GUILayout.EndHorizontal();
            GUILayout.EndHorizontal();
        }

        void OnGUI_MainMenu(RPG_Player rpgPlayer)
        {
            GUILayout.BeginHorizontal("box", GUILayout.Width(480f), GUILayout.Height(30f));

            // The skill buttons use the static left player unit rather than one taken from
            // rpgPlayer.
            AUnitUser unit = UnitManager._unitPlayerLeft;
            UnitManager unitManager = rpgPlayer.UnitManager;
            BattleInfo battleInfo = rpgPlayer.BattleInfo;
            GUILayout.BeginVertical("box");

            guiOn = GUILayout.Toggle(guiOn, "유아이 보기");
            
            // The early exit closes the vertical group and the outer horizontal group it opened,
            // after still drawing the deck list, so Begin and End calls stay paired.
            if (false == guiOn)
            {
                GUILayout.EndVertical();
                OnGUI_DeckList();
                GUILayout.EndHorizontal();
                return;
            }

            // BG.SetEnable is called only on a change, not every frame.
            bool swap = GUILayout.Toggle(bgOn, "배경 그리기");
            if (swap != bgOn)
            {
                bgOn = swap;
                rpgPlayer.BG.SetEnable(swap);
            }

            bool effSwap = GUILayout.Toggle(effectOn, "이펙트 플레이");
            if (effSwap != effectOn)
            {
                effectOn = effSwap;
                // BattleInfo here is the type, so this flag and the two auto-mode flags below are
                // static and apply to all players.
                BattleInfo.effectEnable = effectOn;
            }


            BattleInfo.autoModeUserSkill = GUILayout.Toggle(BattleInfo.autoModeUserSkill, "자동 택틱 스킬 발사");
            BattleInfo.autoModeUnitSkill = GUILayout.Toggle(BattleInfo.autoModeUnitSkill, "자동 캐릭터 스킬 발사");
            
            GUILayout.EndVertical();

            GUILayout.BeginVertical();
            OnGUI_UserSkill(unit, unitManager);
            OnGUI_DeckList();
            GUILayout.EndVertical();

            GUILayout.BeginVertical("box", GUILayout.Width(100f));
            // The label reads dungeon-stage-wave/total and shows waveCount plus one; for example,
            // waveCount 0 with a total of 3 shows 1/3.
            GUILayout.Label(string.Format("스테이지 {0}-{1}-{2}/{3}", rpgPlayer.BattleInfo.stageData.IndunId, rpgPlayer.BattleInfo.stageData.StageId, rpgPlayer.BattleInfo.waveCount + 1, rpgPlayer.BattleInfo.WaveCountTotal));

            GUILayout.BeginHorizontal();
            // w kills every alive right-team unit of this player.
            if (GUILayout.Button("w"))
            {
                List<AUnitBattle> targetList = rpgPlayer.UnitManager.GetAliveList(TeamType.Right);
                foreach (AUnitBattle target in targetList)
                {
                    target.OnDamaged(1000000);
                    target.SendStateEvent(CharacterEventType.Event_Unit_Death, target);
                }
            }
            if (GUILayout.Button("s1"))
            {
                // s1 sets waveCount to WaveCountTotal before killing the enemies, so the kill
                // happens at the final wave count.
                rpgPlayer.BattleInfo.waveCount = rpgPlayer.BattleInfo.WaveCountTotal;
                List<AUnitBattle> targetList = rpgPlayer.UnitManager.GetAliveList(TeamType.Right);
                foreach (AUnitBattle target in targetList)
                {
                    target.OnDamaged(1000000);
                    target.SendStateEvent(CharacterEventType.Event_Unit_Death, target);
                }
            }
            if (GUILayout.Button("s10"))
            {
                // s10 also records the deck's recent stage as the current StageId + 9, so stage 5
                // records 14, and then does the same as s1.
                DeckInfo deckInfo = NetDataContainer.GetDeckInfo(rpgPlayer.DeckID);
                deckInfo.SetRecentStageID(deckInfo.IndunID, rpgPlayer.BattleInfo.stageData.StageId + 9);

                rpgPlayer.BattleInfo.waveCount = rpgPlayer.BattleInfo.WaveCountTotal;
                List<AUnitBattle> targetList = rpgPlayer.UnitManager.GetAliveList(TeamType.Right);
                foreach (AUnitBattle target in targetList)
                {
                    target.OnDamaged(1000000);
                    target.SendStateEvent(CharacterEventType.Event_Unit_Death, target);
                }
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();

            GUILayout.EndHorizontal();
        }
        /// <summary>
        /// Draws one button per skill of the given user, each labeled with the skill data Id.
        /// </summary>
        void OnGUI_UserSkill(AUnitUser user, UnitManager UnitManager)
        {
            if (null != user)
            {
                GUILayout.BeginHorizontal();
                foreach (SkillBase template in user.Skill.SkillList)
                {
                    if (GUILayout.Button(template._SkillData.Id.ToString()))
                    {
                        // The parameter named UnitManager hides the type, so global:: is needed to
                        // reach the static LeftUser; the cast uses the skill stat's Id and level.
                        global::UnitManager.LeftUser.Skill.UseSkill(template._SkillStat.Id, template._SkillStat.Lv, 0f, false);
                    }

                    GUI.backgroundColor = Color.white;

                }
                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Draws one button per RPG player index; pressing one takes that player's deck ID and
        /// makes it visible, which also changes the RPGPlayer used on later frames.
        /// </summary>
        void OnGUI_DeckList()
        {
            GUILayout.BeginVertical();
            GUILayout.BeginHorizontal("box");
            GUILayout.Label("덱 선택 " + deckId.ToString());
            for (int index = 0; index < Utility.Singleton<GameManagerInterface>.Instance.GetRPGCount(); ++index)
            {
                RPG_Player player = Utility.Singleton<GameManagerInterface>.Instance.GetRPGAt(index);
                if (GUILayout.Button(index.ToString()))
                {
                    deckId = player.BattleInfo.createInfo.deckID;
                    RPGPlayer = Utility.Singleton<GameManagerInterface>.Instance.SetRPGVisible(deckId);
                }
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
        }

        void OnGUITeamList(RPG_Player rpgPlayer)
        {
            // Without a unit manager, no team list is drawn.
            if (null == rpgPlayer.UnitManager)
            {
                return;
            }
            // Left-team units are listed first, then right-team units, inside one scroll view
            // whose position is kept in scroll.
            List<AUnitBattle> leftList = rpgPlayer.UnitManager.GetAliveList(TeamType.Left);
            List<AUnitBattle> rightList = rpgPlayer.UnitManager.GetAliveList(TeamType.Right);
            GUILayout.BeginVertical("box", GUILayout.Width(480f), GUILayout.Height(300f));

            scroll = GUILayout.BeginScrollView(scroll);
            GUILayout.BeginVertical();
            OnGUI_Team(rpgPlayer, leftList);
            OnGUI_Team(rpgPlayer, rightList);
            GUILayout.EndScrollView();
            GUILayout.EndVertical();
            GUILayout.EndVertical();
        }

        void OnGUI_HeroChange(RPG_Player rpgPlayer)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label("히어로 교체");
            GUILayout.Label("아이디:", GUILayout.Width(50f));
            changeHero = GUILayout.TextArea(changeHero);
            GUILayout.Label("슬롯:", GUILayout.Width(50f));
            changeHeroSlot = GUILayout.TextArea(changeHeroSlot);
            if (GUILayout.Button("교체"))
            {
                // The swap runs only when both fields are non-empty; text that is not a number
                // makes int.Parse throw.
                if (!string.IsNullOrEmpty(changeHero) && !string.IsNullOrEmpty(changeHeroSlot))
                {
                    int heroid = int.Parse(changeHero);
                    int heroslot = int.Parse(changeHeroSlot);

                    Hero_InfoList list = NetDataContainer.Hero_InfoList;
                    // Only hero IDs found in Hero_InfoList are applied.
                    if( null != list.Find(heroid))
                    {
                        Deck_InfoList deckinfos = NetDataContainer.Deck_InfoList;
                        DeckInfo info = deckinfos.Find(rpgPlayer.DeckID);
                        // The slot is one-based, so slot 1 writes HeroIdList[0]; the deck data is
                        // written first, then ChangeHero is called with the same zero-based index.
                        info.HeroIdList[heroslot-1] = heroid;
                        rpgPlayer.UnitManager.ChangeHero(heroslot-1);
                    }
                }
            }
            GUILayout.EndHorizontal();
        }

        void OnGUI_Team(RPG_Player rpgPlayer, List<AUnitBattle> unitList)
        {
            GUILayout.BeginVertical("box");
            foreach (AUnitBattle unit in unitList)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label("Slot"+unit.Data.SlotID.ToString());
                // The return value of TextArea is discarded, so any text typed into it is not
                // kept.
                GUILayout.TextArea( string.Format("hp{0}/{1}\n전투[{2}]", unit.HP, unit.HPMax, unit.Data.BattlePower));
                


                // i writes the unit's stat string to the Unity console.
                if (GUILayout.Button("i", GUILayout.Width(30f)))
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(string.Format("캐릭터 스탯 : {0}", unit.Data.Stat.ToString()));
                    Debug.Log(sb.ToString());
                }
                // Both toggles write straight into the unit's own flags each frame.
                unit.Enabled = GUILayout.Toggle(unit.Enabled, "update");
                unit.EnableLog = GUILayout.Toggle(unit.EnableLog, "log");
                // Turning on any unit's log also turns on global RPG message logging, and nothing
                // here turns that global flag back off.
                if(unit.EnableLog && false == GameApplication.LogRPGMessage)
                {
                    GameApplication.LogRPGMessage = true;
                }

                for (int index = 0; index < unit.Skill.SkillCount; ++index)
                {
                    // Button labels are one-based while UseSkill gets the zero-based index, so s1
                    // casts index 0.
                    if (GUILayout.Button("s" + (index + 1).ToString()))
                    {
                        unit.Skill.UseSkill(index, true);
                    }
                }
                GUI.color = Color.red;
                if (GUILayout.Button("X", GUILayout.Width(30f)))
                {
                    // Heroes go through OnDamagedTest and other units through OnDamaged, both with
                    // the same damage; either way the death event follows.
                    if(unit.UnitType == AUnit.Type.Hero)
                    {
                        ((Unit_Hero)(object)unit).OnDamagedTest(1000000);
                    }else
                    {
                        unit.OnDamaged(1000000);
                    }
                    unit.SendStateEvent(CharacterEventType.Event_Unit_Death, unit);
                }
                // Restores the color so the next unit's row is not tinted red.
                GUI.color = Color.white;
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();
        }
    }
}
