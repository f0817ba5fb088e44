/*
 * Spawns an intro hero into deck 0's battle, places it relative to the camera's x and the left
 * line's center y, then loads its model.
 */
using UnityEngine;
using ExcelData;

public class Tutorial_Function_EventHeroCreate : Tutorial_Function
{
	[SerializeField]
	int _HeroID = 0;
	[SerializeField]
	Vector3 _StartPos = Vector3.zero;

	/// <summary>
	/// Shared by all instances. Each spawn takes the current value and then increments it, so
	/// successive spawns get slots 1000, 1001 and so on.
	/// </summary>
	static int _introSlot = 1000;

	public override void OnExecuteFunction ()
	{
		InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID (0);

		InGame.Unit_Hero unit = (InGame.Unit_Hero)UnitFactory.Create_IntroHero(_introSlot ++, _HeroID, 1, rpg);
		unit.Move.RecalcLineIndexFromSlotID ();
		
		Vector3 pos = _StartPos;
		pos.x += rpg.Camera.UnityCamera.transform.localPosition.x;
		pos.y += rpg.BattleInfo.mapSetting.LeftLineCenterY;

		unit.Data.StartPos = pos;
		unit.Move.SetPos (pos);

		unit.LoadModel (true);
	}
}
