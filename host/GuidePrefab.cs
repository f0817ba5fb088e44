// The guide popup's prefab (UIPopupDialog_Guide): one UIWidget_GuideStep a guide quest of
// assets/QuestGuide.csv, given its quest id, each holding its contents. What each guide of the real
// prefab showed is scene data the project does not have; built here is what every guide ends with:
// the guide shown until the player presses on, then Tutorial_Function_GuideComplete asking the
// server to complete the guide's quest, whose reply ends the guide and closes the popup.
using System.IO;
using System.Linq;
using NetCommon;
using UI;
using UnityEngine;
using Next = UI.UIWidget_GuideStepContents.NextStepType;

public static class GuidePrefab
{
	public const string Path = "Dialog/Dlg_PopupGuide/UIPopupDialog_Guide";

	public static GameObject Build(string assetsDir)
	{
		GameObject dialog = Prefabs.Node("UIPopupDialog_Guide", typeof(UIPopupDialog_Guide), typeof(UIPanel));
		foreach (int questID in File.ReadLines(System.IO.Path.Combine(assetsDir, "QuestGuide.csv")).Skip(1).Select(line => int.Parse(line.Split(',')[0])))
		{
			GameObject step = Prefabs.Child(dialog, Prefabs.Node("Guide_" + questID, typeof(UIWidget_GuideStep)));
			step.GetComponent<UIWidget_GuideStep>()._QuestID = questID;
			Contents(step, "Guide", typeof(UIWidget_GuideStepContents), Next.UIButton_Press);
			GameObject complete = Contents(step, "Complete", typeof(UIWidget_GuideStepContents_NetworkEvent), Next.Custom);
			TutorialPrefab.Set(complete.GetComponent<UIWidget_GuideStepContents_NetworkEvent>(), "ReceiveType", PacketType.Quest_Complete);
			TutorialPrefab.Set(Prefabs.Child(complete, Prefabs.Node("GuideComplete", typeof(Tutorial_Function_GuideComplete))).GetComponent<Tutorial_Function_GuideComplete>(), "_QuestID", questID);
		}
		return dialog;
	}

	// Each contents hides the one before it (_CloseOther), so one is on screen at a time.
	static GameObject Contents(GameObject step, string name, System.Type type, Next next)
	{
		GameObject go = Prefabs.Child(step, Prefabs.Node(name, type));
		UIWidget_GuideStepContents contents = (UIWidget_GuideStepContents)go.GetComponent(type);
		TutorialPrefab.Set(contents, "_NextStepType", next);
		contents._CloseOther = true;
		return go;
	}
}
