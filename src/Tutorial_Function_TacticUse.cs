/*
 * Has the left-side user use the skill stored under TacticID in its skill list, passing false as
 * UseSkill's second argument.
 */
using UnityEngine;

using InGame;
using NetCommon;
using NetCommon.Client;
using Utility;

public class Tutorial_Function_TacticUse : Tutorial_Function
{
	[SerializeField]
	private int TacticID = 0;
	[SerializeField]
	private int TacticLV = 1;

	public override void OnExecuteFunction()
	{
		InGame.UserSkill skill = UnitManager.LeftUser.Skill.GetSkill(TacticID);
		UnitManager.LeftUser.Skill.UseSkill(skill, false);
	}
}
