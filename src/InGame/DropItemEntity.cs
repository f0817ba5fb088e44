/*
 * Represents one pooled item box that scatters out from a drop point, casts a pooled shadow and
 * later flies to a UI position. Create loads the model only when the pooled instance has none,
 * then tweens the box from its start to a target position and sets up the shadow. MoveToDropBox
 * flies it to a camera viewport point; when that tween completes, an item box is granted to the
 * player and the entity releases itself back to its pool.
 */
namespace InGame
{
  using Holoville.HOTween;
  using UnityEngine;

  /// <summary>
  /// 아이템박스 1개
  /// </summary>
  public class DropItemEntity : Entity
  {
    private RPG_Player RpgPlayer;
    private ShadowEntity _Shadow = null;
    private CoinDropAnimationData _AnimData = null;
    public DropItemEntity()
      : base("DropItemEntity", false)
    { }

    public void Create(RPG_Player rpg, CoinDropAnimationData animData, Vector3 startPos, Vector3 targetPos)
    {
      InitializeEntity();

      RpgPlayer = rpg;
      _AnimData = animData;
      // A reused pooled instance keeps its model, so it skips loading and is placed right away;
      // otherwise placement waits for the SetModel callback.
      if (null == ModelObject)
      {

        SetModel(animData.Res_Coin, () =>
        {
          MoveStartPos(startPos, targetPos);
          CreateShadow(startPos, targetPos);
        });
      }
      else
      {
        MoveStartPos(startPos, targetPos);
        CreateShadow(startPos, targetPos);
      }
    }

    public override void Release()
    {
      ReleaseBase();

      if (_Shadow != null)
      {
        _Shadow.Release();
        _Shadow = null;
      }

      // Returns this entity to the DropItem pool after its base release and its shadow are
      // released.
      ObjectPoolCollection.DropItem.Delete(this);
    }

    public override void UpdateEx(float deltaTime)
    {
      if (_Shadow != null)
        _Shadow.UpdateEx(deltaTime);
    }

    private void CreateShadow(Vector3 startPos, Vector3 targetPos)
    {
      // Reuses the current shadow only while it still has a model; otherwise it takes a new one
      // from the pool.
      if (_Shadow == null || null == _Shadow.ModelObject)
      {
        _Shadow = ObjectPoolCollection.Shadow.New();
      }

      _Shadow.Init(RpgPlayer.transform, this.GameObject.transform, startPos.y, 2.0f, Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Res_ShadowCommon);
    }

    private void MoveStartPos(Vector3 startPos, Vector3 targetPos)
    {
      SetTransformParent(RpgPlayer.transform);
      LocalPos = startPos;
      // Applies CoinScale uniformly on all three axes.
      this.ModelObject.transform.localScale = new Vector3(_AnimData.CoinScale, _AnimData.CoinScale, _AnimData.CoinScale);

      // x
      TweenParms arg01 = new TweenParms();
      // X and Y are tweened as separate properties with separate ease curves over the same
      // duration, so differing curves can bend the path into an arc.
      arg01.Prop("LocalPosX", targetPos.x);
      arg01.Ease(_AnimData.StartCurveX);
      HOTween.To(this, _AnimData.MoveStartPosDuration, arg01);
      // y
      TweenParms arg02 = new TweenParms();
      arg02.Prop("LocalPosY", targetPos.y);
      arg02.Ease(_AnimData.StartCurveY);
      HOTween.To(this, _AnimData.MoveStartPosDuration, arg02);
    }

    // ui 로 날라 간다.
    public void MoveToDropBox(CoinDropAnimationData animData)
    {
      // 히어로 인프라가(전투가) 다 파괴되면, RpgPlayer가 null 이됨...
      if (null == RpgPlayer) return;

      if (RpgPlayer.Camera == null || null == RpgPlayer.Camera.UnityCamera)
        return;

      // Converts the configured viewport point into world space, then keeps the box's current Z so
      // its depth does not change.
      Vector3 destPos = RpgPlayer.Camera.UnityCamera.ViewportToWorldPoint(animData.TargetUIPos);
      destPos.z = this.PosZ;

      TweenParms arg01 = new TweenParms();
      arg01.Prop("position", destPos);
      arg01.Ease(animData.MoveTowardEaseType);
      // When the flight ends, the item box is granted first and the entity is then released to its
      // pool.
      arg01.OnComplete(() =>
      {
        Utility.Singleton<GameManagerInterface>.Instance.GetItemBox(RpgPlayer);

        // remove Object
        Release();
      });

      // ==> Animation play
      HOTween.To(this.GameObject.transform, animData.MoveTowardIconDuration, arg01);
      HOTween.Play();
    }
  }
}
