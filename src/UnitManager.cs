/*
 * Keeps the battle's units in two team lists, Left and Right, plus the user units: a static left
 * user shared by every UnitManager and a per-instance right opponent that exists only in Arena.
 * Units join the lists through OnUnitCreated and leave through OnUnitDeleted, RemoveDeadUnit or
 * RemoveAll, each of which destroys controllers or releases the unit. Most bulk actions copy one
 * team's list to an array and act on each unit. Most queries filter by alive state, slot, line or
 * wave. UpdateEx ticks both lists and the right user; the left user is not ticked here.
 */
using System;
using NetCommon;
using InGame;
using Utility;
using ExcelData;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vector3 = UnityEngine.Vector3;

public class UnitManager : RPGController, IInitialize, IRelease
{
    /// <summary>
    /// This field is static, so it outlives any single UnitManager, and RemoveAll does not release
    /// it.
    /// </summary>
    static public AUnitUser _unitPlayerLeft = null;
    private AUnitUser _unitPlayerRight = null;

    /// <summary>
    /// These are the per-team registration lists; a unit's Data.TeamType decides which list it
    /// joins and leaves.
    /// </summary>
    private List<AUnitBattle> _unitLeftList = new List<AUnitBattle>();
    private List<AUnitBattle> _unitRightList = new List<AUnitBattle>();

    public static AUnitUser LeftUser { get { return _unitPlayerLeft; } }
    public AUnitUser RightUser { get { return _unitPlayerRight; } }

    public Vector3 MonsterLastDeathPosition = Vector3.zero;

    public UnitManager(RPG_Player player) : base(player)
    {
    }

    #region Utility
    /// <summary>
    /// Init and Release both clear every registered unit and release the right user.
    /// </summary>
    public void Init()
    {
        RemoveAll();
    }

    public override void Release()
    {
        base.Release();
        RemoveAll();
    }

    /// <summary>
    /// Sorts the team with Sort_Unit_DefaultSkillRange and numbers DistID from 0 in sorted order.
    /// The Left team numbers every unit. The Right team skips dead units, which keep their old
    /// DistID, so [alive, dead, alive] gives the live units 0 and 1.
    /// </summary>
    public void RecalculateDistID(TeamType teamType)
    {
        if (TeamType.Left == teamType)
        {
            _unitLeftList.Sort(new Sort_Unit_DefaultSkillRange());
            int index = 0;
            for (int i = 0; i < _unitLeftList.Count; ++i)
            {
                _unitLeftList[i].Data.DistID = index++;
            }
        }
        else
        {
            _unitRightList.Sort(new Sort_Unit_DefaultSkillRange());
            int index = 0;
            for (int i = 0; i < _unitRightList.Count; ++i)
            {
                if (_unitRightList[i].IsAlive == false)                                             continue;
                _unitRightList[i].Data.DistID = index++;
            }
        }
    }

    /// <summary>
    /// Walks a copy of the list; an empty team counts as loaded.
    /// </summary>
    public bool IsModelLoaded(TeamType teamType)
    {
        AUnitBattle[] array = null;
        if (TeamType.Left == teamType)
            array = _unitLeftList.ToArray();
        else
            array = _unitRightList.ToArray();

        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i].Model.IsModelLoadComplete() == false)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region Object Action
    public void EnableUnit(TeamType teamType, bool e)
    {
        // The loops in this region iterate an array copy, so a call that adds or removes units
        // from the team list does not disturb the loop.
        AUnitBattle[] array = null;
        if (TeamType.Left == teamType)
            array = _unitLeftList.ToArray();
        else
            array = _unitRightList.ToArray();

        for (int i = 0; i < array.Length; ++i)
        {
            array[i].Enabled = e;
        }
    }

    /// <summary>
    /// Calls StartUnit on every unit, including dead ones.
    /// </summary>
    public void StartUnit(TeamType teamType)
    {
        AUnitBattle[] array = null;
        if (TeamType.Left == teamType)
            array = _unitLeftList.ToArray();
        else
            array = _unitRightList.ToArray();

        for (int i = 0; i < array.Length; ++i)
        {
            array[i].StartUnit();
        }
    }

    /// <summary>
    /// Toggles the GameObjects themselves, unlike EnableUnit, which sets each unit's Enabled flag.
    /// </summary>
    public void EnableGameObject(TeamType teamType, bool e)
    {
        AUnitBattle[] array = null;
        if (TeamType.Left == teamType)
            array = _unitLeftList.ToArray();
        else
            array = _unitRightList.ToArray();

        for (int i = 0; i < array.Length; ++i)
        {
            array[i].GameObject.SetActive(e);
        }
    }

    public void MoveStraight(TeamType teamType)
    {
        AUnitBattle[] array = null;
        if (TeamType.Left == teamType)
            array = _unitLeftList.ToArray();
        else
            array = _unitRightList.ToArray();

        for (int i = 0; i < array.Length; ++i)
        {
            // Dead units are left where they are.
            if (array[i].IsAlive == false)                      continue;
            array[i].Move.MoveStraight();                       
        }
    }

    public void MoveToStartPos(TeamType teamType)
    {
        MoveToStartPos(teamType, -1);
    }

    /// <summary>
    /// A waveIndex of -1 moves every live unit; any other value moves only the live units of that
    /// wave.
    /// </summary>
    public void MoveToStartPos(TeamType teamType, int waveIndex)
    {
        AUnitBattle[] array = null;
        if (TeamType.Left == teamType)
            array = _unitLeftList.ToArray();
        else
            array = _unitRightList.ToArray();

        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i].IsAlive == false)
                continue;
            if (waveIndex > -1)
            {
                if (waveIndex != array[i].Data.WaveID)       continue;
            }
            array[i].Move.MoveToStartPos(BattleUtil.GetStartPos(array[i]));
        }
    }

    public void LoadUnitModel(TeamType teamType, bool autoStart = true)
    {
        AUnitBattle[] array = null;
        if (TeamType.Left == teamType)
            array = _unitLeftList.ToArray();
        else
            array = _unitRightList.ToArray();

        // Loading runs as a coroutine on the GameManagerInterface singleton, so this method
        // returns before any model is loaded.
        Utility.Singleton<GameManagerInterface>.Instance.StartCoroutine(LoadUnitModel(array, autoStart, 0.1f));
    }

    IEnumerator LoadUnitModel(AUnitBattle[] unitList, bool autoStart, float waitSecond)
    {
        for (int i = 0; i < unitList.Length; ++i)
        {
            if (unitList[i].IsAlive == false)       continue;
            unitList[i].LoadModel(autoStart);
            // Waits after each live unit, so loads started by LoadUnitModel(team) are spaced 0.1
            // seconds apart. Dead units are skipped without a wait.
            yield return new WaitForSeconds(waitSecond);        
        }
    }
    #endregion

    #region Unit Controll
    /// <summary>
    /// The right user is released, but its reference is kept.
    /// </summary>
    public void RemoveAll()
    {
        if (_unitPlayerRight != null)
        {
            _unitPlayerRight.Release();
        }

        int i = 0;
        // i never advances: each pass releases the head of the list and removes it, until the list
        // is empty.
        while (i < _unitLeftList.Count)
        {
            _unitLeftList[i].Release();
            _unitLeftList.Remove(_unitLeftList[i]);
        }

        int j = 0;
        while (j < _unitRightList.Count)
        {
            _unitRightList[j].Release();
            _unitRightList.Remove(_unitRightList[j]);
        }
    }

    /// <summary>
    /// Returns true only when every unit in both lists reports IsInitialized; empty lists count as
    /// initialized.
    /// </summary>
    public bool IsUnitInitialized()
    {
        for (int i = 0; i < _unitLeftList.Count; ++i)
        {
            if (_unitLeftList[i].IsInitialized == false)    return false;
        }

        for (int i = 0; i < _unitRightList.Count; ++i)
        {
            if (_unitRightList[i].IsInitialized == false)   return false;
        }

        return true;
    }

    public override void UpdateEx(float deltaTime)
    {
        if (Enabled == false)                   return;

        for (int i = 0; i < _unitLeftList.Count; ++i)
        {
            _unitLeftList[i].UpdateEx(deltaTime);
        }

        for (int i = 0; i < _unitRightList.Count; ++i)
        {
            _unitRightList[i].UpdateEx(deltaTime);
        }

        if (_unitPlayerRight != null)
        {
            _unitPlayerRight.UpdateEx(deltaTime);
        }
    }

    /// <summary>
    /// The left user is created on the first call and reused afterwards; every call reruns
    /// InitController on it.
    /// </summary>
    public static void CreateUser(RPG_Player rpg)
    {
        if (null == _unitPlayerLeft)
        {
            _unitPlayerLeft = UnitFactory.Create_Player(rpg); 
        }
        _unitPlayerLeft.InitController();
    }
        
    /// <summary>
    /// Any dungeon type other than Arena leaves no right user.
    /// </summary>
    public void CreateOpponentUser()
    {
        if (RPGPlayer.BattleInfo.indunData.DungeonType == DungeonType.Arena)
            _unitPlayerRight = UnitFactory.Create_Opponent(RPGPlayer);
        else
            _unitPlayerRight = null;
    }

    /// <summary>
    /// Any team other than Left goes to the right list.
    /// </summary>
    public void OnUnitCreated(AUnitBattle Unit)
    {
        if (TeamType.Left == Unit.Data.TeamType)
            _unitLeftList.Add(Unit);
        else
            _unitRightList.Add(Unit);
    }

    /// <summary>
    /// Controllers are destroyed and the unit is released before it is taken off its team's list.
    /// </summary>
    public void OnUnitDeleted(AUnitBattle Unit)
    {
        Unit.DestroyController();
        Unit.Release();
        if (TeamType.Left == Unit.Data.TeamType)
            _unitLeftList.Remove(Unit);
        else
            _unitRightList.Remove(Unit);
    }

    /// <summary>
    /// Counts the alive units of one team from a snapshot array.
    /// </summary>
    public int GetAliveCount(TeamType teamType)
    {
        AUnitBattle[] array = null;
        if (TeamType.Left == teamType)
            array = _unitLeftList.ToArray();
        else
            array = _unitRightList.ToArray();

        int count = 0;
        for (int i = 0; i < array.Length; ++i)
        {
            count += array[i].IsAlive ? 1 : 0;
        }
        return count;
    }

    /// <summary>
    /// Besides toggling animation, each unit is asked to recheck its target and move.
    /// </summary>
    public void SetEnableAnimation(bool enable)
    {
        for (int i = 0; i < _unitLeftList.Count; ++i)
        {
            _unitLeftList[i].Animation.SetEnableAnimation(enable);
            BattleUtil.CheckTargetAndMoveTo(_unitLeftList[i]);
        }

        for (int i = 0; i < _unitRightList.Count; ++i)
        {
            _unitRightList[i].Animation.SetEnableAnimation(enable);
            BattleUtil.CheckTargetAndMoveTo(_unitRightList[i]);
        }
    }

    /// <summary>
    /// Returns the first unit on that line, or null.
    /// </summary>
    public AUnitBattle GetUnitByLineIndex(TeamType teamType, int lineIndex)
    {
        if (TeamType.Left == teamType)
        {
            for (int i = 0; i < _unitLeftList.Count; ++i)
            {
                if (_unitLeftList[i].Move.LineIndex == lineIndex)
                {
                    return _unitLeftList[i];
                }
            }
        }
        else
        {
            for (int i = 0; i < _unitRightList.Count; ++i)
            {
                if (_unitRightList[i].Move.LineIndex == lineIndex)
                {
                    return _unitRightList[i];
                }
            }
        }
        return null;
    }

    public void RemoveDeadUnit()
    {
        RemoveDeadUnit(TeamType.Left);
        RemoveDeadUnit(TeamType.Right);
    }

    /// <summary>
    /// The index advances only when a unit is kept, because removal shifts the next unit into the
    /// current position.
    /// </summary>
    public void RemoveDeadUnit(TeamType team)
    {
        if(team == TeamType.Left)
        {
            int i = 0;
            while (i < _unitLeftList.Count)
            {
                if (_unitLeftList[i].IsAlive == false)
                {
                    _unitLeftList[i].DestroyController();
                    _unitLeftList[i].Release();
                    _unitLeftList.Remove(_unitLeftList[i]);
                }

                else
                {
                    ++i;
                }
            }
        }
        else
        {
            int i = 0;
            while (i < _unitRightList.Count)
            {
                if (_unitRightList[i].IsAlive == false)
                {   
                    _unitRightList[i].DestroyController();
                    _unitRightList[i].Release();
                    _unitRightList.Remove(_unitRightList[i]);
                }

                else
                {
                    ++i;
                }
            }
        }
    }
    #endregion

    #region Hero Controll
    /// <summary>
    /// DistID is recalculated for the new unit's team before the unit is sent to its start position
    /// and its model is loaded with auto start.
    /// </summary>
    public void AddHero(int heroSlot)
    {
        AUnitBattle battle = UnitFactory.Create_DeckHero(heroSlot, RPGPlayer);
        RecalculateDistID(battle.AllyTeam);
        battle.Move.MoveToStartPos(BattleUtil.GetStartPos(battle));
        battle.LoadModel(true);
    }

    /// <summary>
    /// Looks only among Left units.
    /// </summary>
    public void ReincarnationHero(int heroID)
    {
        AUnitBattle unit = GetUnitByID(heroID);
        if (unit != null)
        {
            Unit_Hero hero = unit as Unit_Hero;
            hero.OnReincarnation();
        }
    }

    /// <summary>
    /// Any unit in the slot is removed first. If the deck has no hero there (an ID of 0 or below),
    /// the slot stays empty. Otherwise, camp mode picks the camp factory, and the new hero gets
    /// fresh DistIDs, a start position and a loaded model.
    /// </summary>
    public void ChangeHero(int heroSlot)
    {
        AUnitBattle unit = GetUnitBySlot(heroSlot, TeamType.Left);
        if (unit != null)
        {
            Unit_Hero hero = unit as Unit_Hero;
            hero.OnChange();
            OnUnitDeleted(unit);
        }

        NetCommon.DeckInfo info = NetDataContainer.GetDeckInfo(RPGPlayer.DeckID);
        if (info.HeroIdList[heroSlot] <= 0)
            return;
                
        Unit_Hero newUnit = null;
        if (RPGPlayer.BattleInfo.createInfo.isCampMode == true)
        {
            newUnit = UnitFactory.Create_CampDeckHero(heroSlot, RPGPlayer);
        }
        else
        {
            newUnit = UnitFactory.Create_DeckHero(heroSlot, RPGPlayer);
        }
                                  
        RecalculateDistID(newUnit.AllyTeam);
        newUnit.Move.MoveToStartPos(BattleUtil.GetStartPos(newUnit));
        newUnit.LoadModel(true);
    }

    public void UpdateHeroStatAll()
    {
        // Updates the stats of every Left unit, alive or dead.
        List<AUnitBattle> list = GetList(TeamType.Left);
        for(int i = 0; i < list.Count; ++i)
        {
            list[i].UpdateStat();
        }
    }

    public void UpdateHeroStat(int heroSlot)
    {
        // A slot with no unit on the Left team is ignored.
        AUnitBattle unit = GetUnitBySlot(heroSlot, TeamType.Left);
        if (unit == null)
            return;
        unit.UpdateStat();
    }
    #endregion

    #region GetData
    /// <summary>
    /// Returns the first unit with that SlotID, or null.
    /// </summary>
    public AUnitBattle GetUnitBySlot(int slot, TeamType teamType)
    {
        if (TeamType.Left == teamType)
        {
            return _unitLeftList.Find(
                delegate(AUnitBattle unit)
                {
                    return unit.Data.SlotID == slot;
                }
            );
        }
        else
        {
            return _unitRightList.Find(
                delegate(AUnitBattle unit)
                {
                        return unit.Data.SlotID == slot;
                }
            );
        }
    }

    /// <summary>
    /// Searches the Left list only.
    /// </summary>
    public AUnitBattle GetUnitByID(int id)
    {
        return _unitLeftList.Find(
              delegate(AUnitBattle unit)
              {
                  return unit.Data.ID == id;
              }
        );
    }

    /// <summary>
    /// Averages alive units only, using integer division: levels 10 and 11 give 10. An empty team
    /// gives 0 instead of dividing by zero.
    /// </summary>
    public int GetAverageLv(TeamType teamType)
    {
        int sumLv = 0;
        List<AUnitBattle> list = GetAliveList(teamType);
        if (list.Count == 0)                        return 0;
        for (int i = 0; i < list.Count; ++i)
        {
            sumLv += list[i].Data.LV;
        }
        return (sumLv / list.Count);
    }

    /// <summary>
    /// Returns the live list, so changes made by the caller affect the manager.
    /// </summary>
    public List<AUnitBattle> GetList(TeamType teamType)
    {
        if (TeamType.Left == teamType)
            return _unitLeftList;
        else
            return _unitRightList;
    }

    /// <summary>
    /// Builds a new list with Left units first, then Right units.
    /// </summary>
    public List<AUnitBattle> GetList()
    {
        List<AUnitBattle> listAll = new List<AUnitBattle>();
        for (int i = 0; i < _unitLeftList.Count; ++i)
        {
            listAll.Add(_unitLeftList[i]);
        }

        for (int i = 0; i < _unitRightList.Count; ++i)
        {
            listAll.Add(_unitRightList[i]);
        }
        return listAll;
    }

    /// <summary>
    /// Ally uses the unit's AllyTeam, Enemy uses its TargetEnemyTeam, and Both takes both lists.
    /// Any other TargetTeamType yields an empty list.
    /// </summary>
    public List<AUnitBattle> GetAliveList(AUnit unit, TargetTeamType targetTeamType)
    {
        List<AUnitBattle> list = new List<AUnitBattle>();

        if (targetTeamType == TargetTeamType.Both)
        { 
            for (int i = 0; i < _unitLeftList.Count; ++i)
            {
                if (_unitLeftList[i].IsAlive == true)
                {
                    list.Add(_unitLeftList[i]);
                }
            }

            for (int i = 0; i < _unitRightList.Count; ++i)
            {
                if (_unitRightList[i].IsAlive == true)
                {
                    list.Add(_unitRightList[i]);
                }
            }
        }
        else if (targetTeamType == TargetTeamType.Ally)
        {
            if (unit.AllyTeam == TeamType.Left)
            {
                for (int i = 0; i < _unitLeftList.Count; ++i)
                {
                    if (_unitLeftList[i].IsAlive == true)
                    {
                        list.Add(_unitLeftList[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < _unitRightList.Count; ++i)
                {
                    if (_unitRightList[i].IsAlive == true)
                    {
                        list.Add(_unitRightList[i]);
                    }
                }
            }
        }
        else if (targetTeamType == TargetTeamType.Enemy)
        {
            if (unit.TargetEnemyTeam == TeamType.Left)
            {
                for (int i = 0; i < _unitLeftList.Count; ++i)
                {
                    if (_unitLeftList[i].IsAlive == true)
                    {
                        list.Add(_unitLeftList[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < _unitRightList.Count; ++i)
                {
                    if (_unitRightList[i].IsAlive == true)
                    {
                        list.Add(_unitRightList[i]);
                    }
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Returns a new list on each call, so callers may change it without affecting the manager.
    /// </summary>
    public List<AUnitBattle> GetAliveList(TeamType teamType)
    {
        List<AUnitBattle> list = new List<AUnitBattle>();
        if (teamType == TeamType.Left)
        {
            for (int i = 0; i < _unitLeftList.Count; ++i)
            {
                if (false == _unitLeftList[i].IsAlive)
                    continue;
                list.Add(_unitLeftList[i]);
            }
        }
        else
        {
            for (int i = 0; i < _unitRightList.Count; ++i)
            {
                if (false == _unitRightList[i].IsAlive)
                    continue;
                list.Add(_unitRightList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Filters the fresh alive list in place, removing units of other waves. RemoveAt shifts the
    /// next unit down, so i advances only when a unit is kept.
    /// </summary>
    public List<AUnitBattle> GetAliveList(TeamType teamType, int waveIndex)
    {
        List<AUnitBattle> list = GetAliveList(teamType);
        if (list.Count == 0)    return list;
        int i = 0;
        while (i < list.Count)
        {
            if (list[i].Data.WaveID != waveIndex)       { list.RemoveAt(i); }
            else                                        { ++i; }
        }
        return list;
    }

    /// <summary>
    /// Returns alive Left units first, then alive Right units.
    /// </summary>
    public List<AUnitBattle> GetAliveList()
    {
        List<AUnitBattle> list = new List<AUnitBattle>();

        for (int i = 0; i < _unitLeftList.Count; ++i)
        {
            if (false == _unitLeftList[i].IsAlive)
                continue;
            list.Add(_unitLeftList[i]);
        }

        for (int i = 0; i < _unitRightList.Count; ++i)
        {
            if (false == _unitRightList[i].IsAlive)
                continue;
            list.Add(_unitRightList[i]);
        }

        return list;
    }
    #endregion
} 
