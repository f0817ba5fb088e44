/*
 * After an optional delay, loads a prefab as an event entity and parents it under deck 0's battle
 * object. It is positioned from the camera x and the left line center y plus an offset, and one
 * animation is played on it. Loaded entities go into a static dictionary keyed by prefab path, so
 * RemoveEntity (also used by the delete action) can release them later. The animation-end callback
 * can also release and unregister the entity itself.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;

public class Tutorial_Function_EventObjectCreate : Tutorial_Function
{
	[SerializeField]
	string _PrefabPath = "";	
	[SerializeField]
	bool _RemoveAnimationFinished = false;	
	[SerializeField]
	string _Animation = "";
	[SerializeField]
	Vector3 _PosOffset = Vector3.zero;
	[SerializeField]
	float Delay = 0.0f;


	/// <summary>
	/// Static and shared by every instance. It holds at most one entity per prefab path, because
	/// Dictionary.Add throws ArgumentException for a key already present.
	/// </summary>
	public static Dictionary<string, IntroMovieEntity> _entityList = new Dictionary<string, IntroMovieEntity>();


	IntroMovieEntity _IntroMovie;

	public override void OnExecuteFunction ()
	{
		// Invoke schedules DelayExecute by its name string after Delay seconds, so renaming that
		// method breaks the call without a compile error.
		Invoke("DelayExecute", Delay);
	}

	void DelayExecute()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);

		_IntroMovie = new IntroMovieEntity ();
		_IntroMovie.InitializeEntity ();
		// Registration and positioning happen inside the load callback, so RemoveEntity can only
		// find the entity once its model has loaded.
		_IntroMovie.SetModel (_PrefabPath, () => {
			_entityList.Add(_PrefabPath, _IntroMovie);

			_IntroMovie.SetTransformParent (rpg.transform);
			
			_IntroMovie.LocalPosX = rpg.Camera.UnityCamera.transform.localPosition.x + _PosOffset.x;
			_IntroMovie.LocalPosY = rpg.BattleInfo.mapSetting.LeftLineCenterY + _PosOffset.y;
			_IntroMovie.LocalPosZ = _PosOffset.z;
			

			_IntroMovie.GetEntityAnimator ().Play (
				_Animation,
				(a1) => {

					// When removal is requested, the entity releases itself at animation end
					// unless already released, and its path then leaves the registry.
					if (_RemoveAnimationFinished) {
						if (_IntroMovie.IsReleased == false) {
							_IntroMovie.Release();
						}

						_entityList.Remove(_PrefabPath);
				}
			}
			);
		});
	}

	public static void RemoveEntity(string path)
	{
		// A path that was never registered or was already removed only logs a warning and changes
		// nothing.
		if (_entityList.ContainsKey(path) == false)
		{
			Debug.LogWarning ("이벤트 오브젝트 이미 삭제됨 : " + path);
			return;
		}

		_entityList[path].Release ();
		_entityList.Remove (path);
	}

	/// <summary>
	/// Event entity with an empty per-frame update; Release only runs the base release.
	/// </summary>
	public class IntroMovieEntity : Entity
	{
		public IntroMovieEntity() : base("EventObject", false)
		{
		
		}

		public override void Release()
		{
			ReleaseBase ();
		}

		public override void UpdateEx(float deltaTime){}
	}
}
