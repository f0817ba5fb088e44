/*
 * Makes the trigger itself the flying drop created by a hammer hit: after a delay it loads a
 * model, scatters it to a random nearby point and then flies it to a UI position. Create picks the
 * advanced or normal hammer animation data and starts the coroutine on the game manager singleton.
 * When the flight completes, the player is given an item box and the trigger returns itself to the
 * Hammer pool.
 */
namespace InGame
{
  using System.Collections;
  using UnityEngine;

  /// <summary>
  /// 망치맞으면 생김
  /// </summary>
  public class Trigger_Hammer : ATrigger
  {
    /// <summary>
    /// Set by Create and read by the coroutine and MoveStartPos; CreateDrop passes this same object
    /// to MoveToDropBox.
    /// </summary>
    private CoinDropAnimationData animData;

    public Trigger_Hammer()
      : base(ATrigger.Type.Hammer)
    { }

    // 드랍템 몇개 생성 ( 캐릭터 위치 , 회득시 가산되는 graph )
    public void Create(RPG_Player rpgPlayer, Vector3 startPos, bool isAdvanced)
    {
      // isAdvanced only switches which hammer animation data is used.
      Initialize(rpgPlayer);

      if (isAdvanced)
        animData = Utility.Singleton<GameConstData>.Instance.HammerAdvancedDropAnimationData;
      else
        animData = Utility.Singleton<GameConstData>.Instance.HammerDropAnimationData;

      Utility.Singleton<GameManagerInterface>.Instance.StartCoroutine(CreateDrop(startPos));
    }

    public override void UpdateEx(float deltaTime)
    {
      if (Enabled == false)
        return;

      base.UpdateEx(deltaTime);
    }

    /// <summary>
    /// 어떠한 이유로 이 트리거가 제거된다면 그안에 있는 내용을 모두 Release 하는가?
    /// </summary>
    public override void Release()
    {
      // The only call from this class is the flight's completion callback; there is no released
      // flag here.
      ReleaseBase();

      ObjectPoolCollection.Hammer.Delete(this);
    }

    // --------------------------------------- //

    private IEnumerator CreateDrop(Vector3 startPos)
    {
      // Nothing is shown until CreateDelay has passed.
      yield return new WaitForSeconds(animData.CreateDelay);

      // 구체 일정 범위내에서 랜덤하게 이동
      Vector3 targetPos = new Vector3(startPos.x + Random.Range(animData.StartRangeX.x, animData.StartRangeX.y),
                                     startPos.y + Random.Range(animData.StartRangeY.x, animData.StartRangeY.y),
                                      0.0f);

      // pos Y값을 이용하여 z값 설정
      targetPos.z = targetPos.y * 0.01f;

      // The random target is computed before the model loads; positioning and the start tweens run
      // in the load callback.
      SetModel(animData.Res_Coin, () =>
      {
        MoveStartPos(startPos, targetPos);
      });

      // This wait starts once SetModel has been called, not when its callback runs.
      yield return new WaitForSeconds(animData.DelayMoveTowardIcon);

      MoveToDropBox(animData);
    }

    private void MoveStartPos(Vector3 startPos, Vector3 targetPos)
    {
      SetTransformParent(RpgPlayer.transform);
      LocalPos = startPos;
      // Applies CoinScale uniformly to the loaded model.
      this.ModelObject.transform.localScale = new Vector3(animData.CoinScale, animData.CoinScale, animData.CoinScale);

      // x
      Holoville.HOTween.TweenParms arg01 = new Holoville.HOTween.TweenParms();
      arg01.Prop("LocalPosX", targetPos.x);
      arg01.Ease(animData.StartCurveX);
      // X and Y tween separately with their own ease curves over the same duration, like the item
      // box scatter.
      Holoville.HOTween.HOTween.To(this, animData.MoveStartPosDuration, arg01);
      // y
      Holoville.HOTween.TweenParms arg02 = new Holoville.HOTween.TweenParms();
      arg02.Prop("LocalPosY", targetPos.y);
      arg02.Ease(animData.StartCurveY);
      Holoville.HOTween.HOTween.To(this, animData.MoveStartPosDuration, arg02);
    }

    // ui 로 날라 간다.
    public void MoveToDropBox(CoinDropAnimationData animData)
    {
      // If the player or its camera is missing, no flight starts and Release is not reached from
      // this method.
      if (null == this.RpgPlayer) return;

      if (RpgPlayer.Camera == null || null == RpgPlayer.Camera.UnityCamera)
        return;

      Vector3 destPos = RpgPlayer.Camera.UnityCamera.ViewportToWorldPoint(animData.TargetUIPos);
      // Keeps the current Z so only the screen-plane position changes.
      destPos.z = this.PosZ;

      Holoville.HOTween.TweenParms arg01 = new Holoville.HOTween.TweenParms();
      arg01.Prop("position", destPos);
      arg01.Ease(animData.MoveTowardEaseType);
      // The item box is granted before the trigger is released back to its pool.
      arg01.OnComplete( () =>
      {
        Utility.Singleton<GameManagerInterface>.Instance.GetItemBox(RpgPlayer);

        // remove Object
        Release();
      }); 

      // ==> Animation play
      Holoville.HOTween.HOTween.To(this.GameObject.transform, animData.MoveTowardIconDuration, arg01);
      Holoville.HOTween.HOTween.Play();
    }
  }
}
