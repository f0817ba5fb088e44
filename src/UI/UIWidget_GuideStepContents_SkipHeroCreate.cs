/*
 * Guide step that is skipped when the hero with _HeroID already exists: it runs Execute and moves
 * the parent guide to _NextStep; otherwise it behaves like the base step.
 */
using UnityEngine;

using NetCommon;
using NetCommon.Client;
using ExcelData;

namespace UI
{
    public class UIWidget_GuideStepContents_SkipHeroCreate : UIWidget_GuideStepContents
    {
        [SerializeField]
        int _HeroID;

        [SerializeField]
        int _NextStep;

        public override void Init(UIWidget_GuideStep parentDlg)
        {
            var info = NetDataContainer.GetHeroInfo(_HeroID);

            if(info != null)
            {
                Execute();
                parentDlg.MoveStep(_NextStep);
            }
            else
            {
                base.Init(parentDlg);
            }
        }
    }
}
