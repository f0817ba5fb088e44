/*
 * Runs a coin drop as a trigger: it spawns pooled coin entities one by one from a coroutine on the
 * game manager singleton, then flies them to the UI one at a time and releases itself. Only the
 * Monster type uses the default animation data; every other type uses the boss data. The trigger
 * ticks its coins through UpdateEx. Release releases the coins, returns the trigger to its pool
 * and notifies the player's TriggerManager.
 */
namespace InGame
{
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;

  public class Trigger_DropCoinGroup : ATrigger
  {
    private List<DropCoinEntity> _dropBoxList = new List<DropCoinEntity>();

    public Trigger_DropCoinGroup()
      : base(ATrigger.Type.DropCoinGroup)
    { }

    // 드랍템 몇개 생성 ( 캐릭터 위치 , 회득시 가산되는 graph )
    public void Create(RPG_Player rpgPlayer, DropCoinEntity.Type type, Vector3 startPos)
    {
      Initialize(rpgPlayer);

      // The coroutine runs on the GameManagerInterface singleton, so it keeps running whether or
      // not this trigger's UpdateEx is called.
      Utility.Singleton<GameManagerInterface>.Instance.StartCoroutine(CreateDropBox(type, startPos));
    }

    public override void UpdateEx(float deltaTime)
    {
      if (Enabled == false)
        return;

      base.UpdateEx(deltaTime);

      // Coins are updated only through this loop.
      for (int i = 0; i < _dropBoxList.Count; ++i)
      {
        _dropBoxList[i].UpdateEx(deltaTime);
      }
    }

    /// <summary>
    /// 어떠한 이유로 이 트리거가 제거된다면 그안에 있는 내용을 모두 Release 하는가?
    /// </summary>
    public override void Release()
    {
      // IsReleased guards against a second release, for example when the move coroutine finishes
      // after an earlier release.
      if (IsReleased) return;

      ReleaseBase();

      RemoveDropBoxAll();

      ObjectPoolCollection.DropCoinGroup.Delete(this);

      _rpgPlayer.TriggerManager.OnDestroyCoinGroup(this);
    }

    // --------------------------------------- //

    private void RemoveDropBoxAll()
    {
      for (int i = 0; i < _dropBoxList.Count; ++i)
      {
        _dropBoxList[i].Release();
      }
      // After clearing, a still-running MoveToUI loop sees an empty list and stops moving coins.
      _dropBoxList.Clear();
    }

    public void DropBoxMoveToUI()
    {
      Utility.Singleton<GameManagerInterface>.Instance.StartCoroutine(MoveToUI(Utility.Singleton<GameConstData>.Instance.CoinDropAnimationData_Default));
    }

    private IEnumerator CreateDropBox(DropCoinEntity.Type type, Vector3 startPos)
    {
      CoinDropAnimationData animData;

      if (type == DropCoinEntity.Type.Monster)
        animData = Utility.Singleton<GameConstData>.Instance.CoinDropAnimationData_Default;
      else
        animData = Utility.Singleton<GameConstData>.Instance.CoinDropAnimationData_Boss;

      // With CoinCount 5, interval 0.1 and DelayMoveTowardIcon 0.5, coins appear at 0 to 0.4
      // seconds, the loop ends at 0.5 and the flight starts at 1.0.
      for (int i = 0; i < animData.CoinCount; ++i)
      {
        createDropBox(animData, startPos);

        yield return new WaitForSeconds(animData.CoinCreateInterval);
      }

      yield return new WaitForSeconds(animData.DelayMoveTowardIcon);

      DropBoxMoveToUI();
    }

    private IEnumerator MoveToUI(CoinDropAnimationData animData)
    {
      for (int i = 0; i < _dropBoxList.Count; ++i)
      {
        RpgPlayer.PlaySound(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Sound_PickItem);
        yield return new WaitForSeconds(animData.MoveTowardIconInterval);

        // Guards against the list shrinking during the wait, for example after the trigger has
        // been released.
        if (_dropBoxList.Count > i)
          _dropBoxList[i].MoveToDropBox(animData);
      }

      yield return new WaitForSeconds(animData.MoveTowardIconDuration);

      // Waiting one flight duration after the last coin starts lets that coin's tween finish
      // before the group is released.
      Release();
    }

    private void createDropBox(CoinDropAnimationData animData, Vector3 startPos)
    {
      // Each coin is taken from the pool and listed before the visibility check, so the group
      // still owns it and releases it later.
      DropCoinEntity dropBox = ObjectPoolCollection.DropCoin.New();

      // 리스트에 object 저장 
      _dropBoxList.Add(dropBox);

      // 구체 일정 범위내에서 랜덤하게 이동
      Vector3 destPos = new Vector3(startPos.x + Random.Range(animData.StartRangeX.x, animData.StartRangeX.y),
                                   startPos.y + Random.Range(animData.StartRangeY.x, animData.StartRangeY.y),
                                    0.0f);

      // pos Y값을 이용하여 z값 설정
      destPos.z = destPos.y * 0.01f;

      // Create 초기화 셋팅
      if (RpgPlayer.IsVisible == false)
        return;

      // The target is a random offset inside the configured X and Y ranges, with Z set to Y times
      // 0.01 (Y 200 gives Z 2); this call is skipped when the player is not visible.
      dropBox.Create(_rpgPlayer, animData, startPos, destPos);
    }

  }

}
