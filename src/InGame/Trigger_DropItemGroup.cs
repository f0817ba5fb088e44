/*
 * Runs an item-box drop as a trigger: it spawns a caller-given number of pooled DropItemEntity
 * boxes over time, flies them to the UI one by one and then releases itself. Timing and ranges
 * come from the shared ItemDropAnimationData. The coroutines run on the game manager singleton
 * while UpdateEx ticks the boxes. Release empties the list, returns the trigger to its pool and
 * tells the TriggerManager.
 */
namespace InGame
{
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;

  public class Trigger_DropItemGroup : ATrigger
  {
    public Trigger_DropItemGroup() 
      : base(ATrigger.Type.DropItemGroup)
    { }

    private List<DropItemEntity> _dropBoxList = new List<DropItemEntity>();
    /// <summary>
    /// Set by Create; it replaces the animation data's CoinCount as the number of boxes to spawn,
    /// and 0 skips straight to the delay and the move step.
    /// </summary>
    private int _itemCount;
    private bool _released;

    // 드랍템 몇개 생성 ( 캐릭터 위치 , 회득시 가산되는 graph )
    public void Create(RPG_Player rpgPlayer, Vector3 startPos, int itemCount)
    {
      Initialize(rpgPlayer);
      // Pooled instances are reused, so the released flag is cleared for each new drop.
      _released = false;

      _itemCount = itemCount;

      Utility.Singleton<GameManagerInterface>.Instance.StartCoroutine(CreateDropItemBox(startPos));
    }

    public override void UpdateEx(float deltaTime)
    {
      if (Enabled == false)
        return;

      base.UpdateEx(deltaTime);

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
      // As in the coin group, a released flag keeps a second call from releasing and
      // returning to pools again.
      if (_released)
        return;
      _released = true;

      RemoveDropBoxAll();
      // Boxes are released before the trigger's own base release, the reverse of the coin group's
      // order.
      ReleaseBase();

      ObjectPoolCollection.DropItemGroup.Delete(this);

      _rpgPlayer.TriggerManager.OnDestroyItemGroup(this);
    }

    // --------------------------------------- //

    private void RemoveDropBoxAll()
    {
      for (int i = 0; i < _dropBoxList.Count; ++i)
      {
        _dropBoxList[i].Release();

        ObjectPoolCollection.DropItem.Delete(_dropBoxList[i]);
      }
      // Clearing the list empties it for a MoveItemToUI loop that may still be running.
      _dropBoxList.Clear();
    }

    public void DropBoxMoveToUI()
    {
      Utility.Singleton<GameManagerInterface>.Instance.StartCoroutine(MoveItemToUI(Utility.Singleton<GameConstData>.Instance.ItemDropAnimationData));
    }

    private IEnumerator CreateDropItemBox(Vector3 startPos)
    {
      // The box count comes from _itemCount; only the timing, ranges, scale and curves are read
      // from this data.
      CoinDropAnimationData animData = Utility.Singleton<GameConstData>.Instance.ItemDropAnimationData;
      // 생성
      for (int i = 0; i < _itemCount; ++i)
      {
        createDropBox(animData, startPos);

        yield return new WaitForSeconds(animData.CoinCreateInterval);
      }

      yield return new WaitForSeconds(animData.DelayMoveTowardIcon);

      // Flight starts after the last spawn interval plus DelayMoveTowardIcon.
      DropBoxMoveToUI();
    }

    private IEnumerator MoveItemToUI(CoinDropAnimationData animData)
    {
      // ui를 향해서 이동하도록 한다. 
      for (int i = 0; i < _dropBoxList.Count; ++i)
      {
        RpgPlayer.PlaySound(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Sound_PickItem);

        yield return new WaitForSeconds(animData.MoveTowardIconInterval);

        // Skips the move if Release has emptied the list during the wait.
        if (_dropBoxList.Count > i)
          _dropBoxList[i].MoveToDropBox(animData);
      }

      // Waits out the final box's flight before releasing the group.
      yield return new WaitForSeconds(animData.MoveTowardIconDuration);

      // 모두 들어갔으면 Release()
      Release();
    }

    private void createDropBox(CoinDropAnimationData animData, Vector3 startPos)
    {
      // Boxes are listed before the visibility check, so the group releases even a box it never
      // set up.
      DropItemEntity dropBox = ObjectPoolCollection.DropItem.New();
      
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

      // The box starts at startPos and tweens to a random point in the configured ranges, with Z
      // set to Y times 0.01; this is skipped when the player is not visible.
      dropBox.Create(_rpgPlayer, animData, startPos, destPos);
    }
  }
}
