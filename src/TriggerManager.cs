/*
 * Per-player owner of battle triggers. Coin and item groups are kept in lists, while the campfire,
 * ship and hammer each occupy a single slot. Create methods take objects from the shared pools and
 * track them. RemoveAll releases every tracked trigger and runs from both Init and Release.
 * UpdateEx ticks only the groups and the hammer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utility;
using InGame;
using Vector3 = UnityEngine.Vector3;

public class TriggerManager : RPGController, IInitialize, IRelease
{
    private Trigger_Hammer      _Hammer;
    /// <summary>
    /// Only one campfire is tracked; a second CreateCampfire replaces the reference, and
    /// DestroyCampfire releases only the one currently held.
    /// </summary>
    public  Trigger_Campfire      _Campfire;
    public  Trigger_Ship        _Ship;
    List<Trigger_DropCoinGroup> _TriggerList = new List<Trigger_DropCoinGroup>();
    List<Trigger_DropItemGroup> _DropItemList = new List<Trigger_DropItemGroup>();
    public TriggerManager(RPG_Player player)
    : base(player)
    {
    }

    #region IFunction

    public void Init()
    {
        // Clears anything left from an earlier battle before this one starts.
        RemoveAll();
    }

    public override void Release()
    {
        base.Release();

        RemoveAll();
    }

    /// <summary>
    /// Each group is released before its list is cleared, then the single-slot triggers are
    /// destroyed and their fields set to null.
    /// </summary>
    public void RemoveAll()
    {
        for (int i = 0; i < _TriggerList.Count; ++i)
        {
            _TriggerList[i].Release();
        }
        _TriggerList.Clear();

        for (int i = 0; i < _DropItemList.Count; ++i)
        {
            _DropItemList[i].Release();
        }
        _DropItemList.Clear();

        DestroyCampfire();
        DestroyShip();
        DestroyHammer();
    }

    /// <summary>
    /// The campfire and ship are not ticked here; only the two group lists and the hammer are.
    /// </summary>
    public override void UpdateEx(float deltaTime)
    {
        if (false == Enabled)
            return;

        for (int i = 0; i < _TriggerList.Count; ++i)
        {
            _TriggerList[i].UpdateEx(deltaTime);
        }
        for (int i = 0; i < _DropItemList.Count; ++i)
        {
            _DropItemList[i].UpdateEx(deltaTime);
        }

        if (null != _Hammer)
        {
            _Hammer.UpdateEx(deltaTime);
        }
    }
    #endregion

    #region Hammer
    public void CreateHammer(Vector3 startPos, bool isAdvanced)
    {
        Debug.Log("망치 생성 막음");
    }
    #endregion

    #region Campfire
    public void CreateCampfire(bool evenShop, Action onComplete)
    {
        _Campfire = ObjectPoolCollection.Campfire.New();
        _Campfire.Create(RPGPlayer, evenShop, onComplete);
    }

    #endregion

    #region Ship
    public void CreateShip(Action onComplete)
    {
        _Ship = ObjectPoolCollection.Ship.New();
        _Ship.Create(RPGPlayer, onComplete);
    }
    #endregion

    #region DropItemGroup
    public void CreateItemGroup(Vector3 startPos, int count)
    {
        // The group is taken from the pool, given the player, start position and count, and then
        // tracked for updates and RemoveAll.
        Trigger_DropItemGroup group = ObjectPoolCollection.DropItemGroup.New();
        group.Create(RPGPlayer, startPos, count);
        _DropItemList.Add(group);
    }
    #endregion

    #region DropItemGroup
    public void CreateCoinGroup(DropCoinEntity.Type type, Vector3 startPos)
    {
        // The coin type is passed to the group along with the start position.
        Trigger_DropCoinGroup group = ObjectPoolCollection.DropCoinGroup.New();
        group.Create(RPGPlayer, type, startPos);
        _TriggerList.Add(group);
    }
    #endregion

    #region Destroy
    public void DestroyHammer()
    {
        if (_Hammer != null)
        {
            _Hammer.Release();
            _Hammer = null;
        }
    }

    public void DestroyCampfire()
    {
        if (_Campfire != null)
        {
            _Campfire.Release();
            _Campfire = null;
        }
    }

    public void DestroyShip()
    {
        if (_Ship != null)
        {
            _Ship.Release();
            _Ship = null;
        }
    }

    /// <summary>
    /// Removes the group from tracking without releasing it, so it is no longer updated or released
    /// by RemoveAll.
    /// </summary>
    public void OnDestroyCoinGroup(Trigger_DropCoinGroup trigger)
    {
        _TriggerList.Remove(trigger);
    }

    public void OnDestroyItemGroup(Trigger_DropItemGroup trigger)
    {
        _DropItemList.Remove(trigger);
    }
    #endregion


    private void CoinGroupMoveToUI()
    {
        for (int i = 0; i < _TriggerList.Count; ++i)
        {
            // Asks each tracked coin group to send its coins toward the UI drop box.
            _TriggerList[i].DropBoxMoveToUI();
        }
    }
}
