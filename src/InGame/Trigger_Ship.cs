/*
 * Shows the ship as a trigger: Create loads the configured ship model, and its load callback
 * builds an effect controller, places the ship, attaches the secondary "Ship2" model and then
 * calls the caller's onComplete. The secondary model is reused if it is already a child of the
 * ship model, or is loaded from an asset bundle and parented under it. SetIdleState puts the
 * sub-model, effect and animator into Idle and asks BattleUtil for the camp idle layout. Release
 * destroys the sub-model and returns the trigger to the Ship pool.
 */
namespace InGame
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using SmoothMoves;
  using UnityEngine;

  /// <summary>
  /// Ship 를 보여준다.
  /// </summary>
  public class Trigger_Ship : ATrigger
  {
    /// <summary>
    /// Refers to the "Ship2" child model; set by LoadSubModel and destroyed in Release.
    /// </summary>
    private GameObject _SubgObject = null;

    public Trigger_Ship()
      : base(ATrigger.Type.Ship)
    { }

    public void Create(RPG_Player rpgPlayer, Action onComplete)
    {
      Initialize(rpgPlayer);
      
      LoadModel(onComplete);
    }

    private void LoadModel(Action onComplete)
    {
      string model = Utility.Singleton<GameConstData>.Instance.ShipSetting.Res;
      SetModel(model, () =>
      {
        // The effect name is the model path's file name without extension, the same rule battle
        // units use.
        this.Effect = new EffectController(RpgPlayer, this);
        var effectName = System.IO.Path.GetFileNameWithoutExtension(model);
        this.Effect.Initialize(effectName);

        // SetInitState has no yield before its yield break, so Unity runs it to the end inside
        // this call and positioning finishes before LoadSubModel.
        Utility.Singleton<GameManagerInterface>.Instance.StartCoroutine(SetInitState());

        LoadSubModel();

        if (onComplete != null)
          onComplete();
      });
    }

    private void LoadSubModel()
    {
      // A child instantiated by an earlier load is renamed "Ship2", so this lookup also finds it.
      Transform find = ModelObject.transform.FindChild("Ship2");
      if (null != find)
      {
        _SubgObject = find.gameObject;
        SetIdleState();
        return;
      }

      string shipSubResPath = "Character/Ship/Ship2.prefab";
      UnityLibrary.AssetBundle.AssetBundleManager.LoadObject(shipSubResPath, (obj) =>
      {
        // A failed load leaves no sub-model, and SetIdleState is not called.
        if (null == obj) return;
        GameObject sourcePrefab = obj as GameObject;
        _SubgObject = GameObject.Instantiate(sourcePrefab) as GameObject;
        _SubgObject.name = "Ship2";
        _SubgObject.transform.parent = ModelObject.transform;
        // Places the sub-model at local Z -10 relative to the ship.
        _SubgObject.transform.localPosition = new Vector3(0, 0, -10);
        SetIdleState();
      });
    }

    private IEnumerator SetInitState()
    {
      // X comes from the camera target, Y and Z both from the map's left line center, and the
      // configured offset is then added.
      Vector3 initPos = RpgPlayer.Camera.TargetPos;
      initPos.y = RpgPlayer.BattleInfo.mapSetting.LeftLineCenterY;
      initPos.z = RpgPlayer.BattleInfo.mapSetting.LeftLineCenterY;

      LocalPos = initPos;
      LocalPos += Utility.Singleton<GameConstData>.Instance.ShipSetting.PosOffset;

      GetEntityAnimator().Play("Idle", (anim) => { });
      Effect.OnAnimationPlay("Idle", DirectionType.Left);

      yield break;
    }

    /// <summary>
    /// Looks up a bone on the ship's animator by name; the result can be used to place a hero on
    /// the ship.
    /// </summary>
    public Transform GetHeroPosTransform(string bone)
    {
      return GetEntityAnimator().GetBoneTransform(bone);
    }
    private void SetIdleState()
    {
      // Requires _SubgObject to be set, so it is called only after the sub-model has been found or
      // created.
      _SubgObject.GetComponent<SmoothMoves.BoneAnimation>().Play("Idle");
      BattleUtil.CampIdlePosition(_rpgPlayer);
      Effect.OnAnimationPlay("Idle", DirectionType.Left);
      GetEntityAnimator().Play("Idle", (anim) => { });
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
      GameObject.Destroy(_SubgObject);
      _SubgObject = null;

      // Returns to the Ship pool before the base release, after the sub-model has been destroyed.
      ObjectPoolCollection.Ship.Delete(this);
      ReleaseBase();
    }
  }
}
