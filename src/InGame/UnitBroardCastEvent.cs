/*
 * Static relay of battle events to units. Each method logs when logging is enabled, fetches a list
 * of units from the unit manager, and then either sends a character state event to each unit or
 * calls a method on it. Wave, stage and stat events reach alive TeamType.Left units only. Stage
 * failure and unit creation use the GetAliveList overload that takes no argument. The death,
 * knockback-end and airborne-end handlers look at the triggering unit's EnemyTeam, mostly to make
 * opposing units re-run BattleUtil.CheckTargetAndMoveTo. No state is kept between calls.
 */
using System.Collections.Generic;


namespace InGame
{
    public static class UnitBroardCastEvent
    {
        /// <summary>
        /// 유저스킬 사용.
        /// </summary>
        public static void OnUseUserSkill(SkillBase skill)
        {
            // Only logs the skill id; no unit is notified. skill._SkillData is read only when
            // logging is on.
            if (GameApplication.LogRPGMessage)
                UnityEngine.Debug.Log(string.Format("[UnitBroardCastEvent] OnUseUserSkill {0}", skill._SkillData.Id));

        }

        /// <summary>
        /// 게임 시작.
        /// </summary>
        public static void OnPauseEnd(UnitManager UnitManager)
        {
            // Only logs, like OnUseUserSkill; the UnitManager argument is not used.
            if (GameApplication.LogRPGMessage)
                UnityEngine.Debug.Log("[UnitBroardCastEvent] OnPauseEnd");

        }

        /// <summary>
        ///다음 웨이브로 이동.
        /// </summary>
        public static void OnGotoNextWave(UnitManager UnitManager)
        {
            // Logged as a warning rather than a plain log.
            if (GameApplication.LogRPGMessage)
                UnityEngine.Debug.LogWarning("[UnitBroardCastEvent] OnGotoNextWave");

            // Only alive units on TeamType.Left receive the next-wave event, and the event carries
            // no payload.
            List<AUnitBattle> units = UnitManager.GetAliveList(TeamType.Left);
            for (int i = 0; i < units.Count; ++i)
            {
                units[i].SendStateEvent(CharacterEventType.Event_Battle_NextWave, null);
            }
        }
        /// <summary>
        /// 다음 스테이지 이동.
        /// </summary>  
        public static void OnGotoNextStage(RPG_Player rpg)
        {
            if (GameApplication.LogRPGMessage)
                UnityEngine.Debug.Log("[UnitBroardCastEvent] OnGotoNextStage");

            // This is the same fan-out as OnGotoNextWave, but the manager is reached through the
            // player and the next-stage event is sent.
            List<AUnitBattle> units = rpg.UnitManager.GetAliveList(TeamType.Left);
            for (int i = 0; i < units.Count; ++i)
            {
                units[i].SendStateEvent(CharacterEventType.Event_Battle_NextStage, null);

            }
        }
        /// <summary>
        /// 영웅 업데이트.
        /// </summary>  
        public static void OnHeroStatUpdate(RPG_Player rpg)
        {
            // A heroID of 0 means no filter, so every alive Left unit recomputes its stats.
            OnHeroStatUpdate(rpg, 0);
        }

        public static void OnHeroStatUpdate(RPG_Player rpg, int heroID)
        {
            if (GameApplication.LogRPGMessage)
                UnityEngine.Debug.Log("[UnitBroardCastEvent] OnHeroStatUpdate");

            List<AUnitBattle> units = rpg.UnitManager.GetAliveList(TeamType.Left);
            for (int i = 0; i < units.Count; ++i)
            {
                // With a positive heroID, only units whose Data.ID matches are updated; for
                // example, heroID 5 skips a unit with ID 7. Zero or negative ids update every
                // unit.
                if (heroID > 0)
                {
                    if (units[i].Data.ID != heroID)
                    {
                        continue;
                    }
                }
                units[i].UpdateStat();
            }
        }
        /// <summary>
        /// 스테이지 종료 (성공)
        /// </summary>
        public static void OnStageClear(UnitManager UnitManager)
        {
            if (GameApplication.LogRPGMessage)
                UnityEngine.Debug.Log("[UnitBroardCastEvent] OnStageClear");

            // This is the same Left-team-only fan-out as the wave and stage events.
            List<AUnitBattle> units = UnitManager.GetAliveList(TeamType.Left);
            for (int i = 0; i < units.Count; ++i)
            {
                units[i].SendStateEvent(CharacterEventType.Event_Battle_StageClear, null);
            }
        }
        /// <summary>
        /// 스테이지 종료 (실패)
        /// </summary>
        public static void OnStageFailed(UnitManager UnitManager)
        {
            if (GameApplication.LogRPGMessage)
                UnityEngine.Debug.Log("[UnitBroardCastEvent] OnStageFailed");

            // Unlike the clear path, this list is not filtered by TeamType.Left; the overload with
            // no argument is used.
            List<AUnitBattle> enemyArmys = UnitManager.GetAliveList();
            for (int i = 0; i < enemyArmys.Count; ++i)
                enemyArmys[i].SendStateEvent(CharacterEventType.Event_Battle_StageFailed, null);
        }
        /// <summary>
        /// 유닛 생성됨.
        /// </summary>
        public static void OnUnitCreate(AUnitBattle Unit)
        {
            if (Unit.EnableLog)
                Unit.Log("[UnitBroardCastEvent] OnUnitCreate");
            // Every unit in the list receives Event_Unit_Create, with the new unit passed as the
            // payload so listeners can react to it.
            List<AUnitBattle> list = Unit.RpgPlayer.UnitManager.GetAliveList();
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].SendStateEvent(CharacterEventType.Event_Unit_Create, Unit);
            }
        }
        /// <summary>
        /// 유닛 사망.
        /// </summary>
        public static void OnUnitDead(AUnitBattle Unit)
        {
            if (Unit.EnableLog)
                Unit.Log("[UnitBroardCastEvent] OnUnitDead");

            // For each alive enemy of the dead unit, buffs cast by the dead unit are removed and
            // the enemy re-checks its target, since the dead unit may have been that target.
            List<AUnitBattle> list = Unit.RpgPlayer.UnitManager.GetAliveList(Unit.EnemyTeam);
            for (int i = 0; i < list.Count; ++i)
            {

                list[i].Buff.RemoveByCaster(Unit);
                BattleUtil.CheckTargetAndMoveTo(list[i]);
            }
        }

        /// <summary>
        /// 유닛 넉백 종료.
        /// </summary>
        public static void OnUnitKnobackStop(AUnitBattle Unit)
        {
            if (Unit.EnableLog)
                Unit.Log("[UnitBroardCastEvent] OnUnitKnobackStop");


            // This uses GetList, not the GetAliveList used by the death handler.
            List<AUnitBattle> list = Unit.RpgPlayer.UnitManager.GetList(Unit.EnemyTeam);
            for (int i = 0; i < list.Count; ++i)
            {
                // Skips the unit itself if it appears in its own enemy-team list.
                if (Unit == list[i])
                    continue;

                // Only enemies whose current target is this unit retarget, and only when this unit
                // can move again. Because CanMove depends only on Unit, a failed check means no
                // enemy is touched.
                if (StateLimitations.CanMove(Unit) && Unit == list[i].Target.TargetUnit)
                {
                    BattleUtil.CheckTargetAndMoveTo(list[i]);
                }
            }
        }

        /// <summary>
        /// 유닛 에어본 종료.
        /// </summary>
        public static void OnUnitAirBorneStop(AUnitBattle Unit)
        {
            if (Unit.EnableLog)
                Unit.Log("[UnitBroardCastEvent] OnUnitAirBorneStop");

            var list = Unit.RpgPlayer.UnitManager.GetList(Unit.EnemyTeam);
            for (int i = 0; i < list.Count; ++i)
            {
                if (Unit == list[i])
                    continue;


                // 내가(AI)가 그 타겟을 바라보고 있으면.
                if (!Unit.Target.IsEmpty && Unit.Target.TargetUnit == list[i])
                {
                    // Unlike the knockback handler, the test is on the recovering unit's own
                    // target, so only the single enemy it is targeting re-runs target checking and
                    // movement.
                    BattleUtil.CheckTargetAndMoveTo(list[i]);
                }
            }
        }
    }
}
