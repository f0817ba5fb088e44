/*
 * Lists a tactic's stats as two parallel multi-line labels, one of names and one of values, and
 * stretches three background sprites to fit the line count. InitInfo stores the tactic, and
 * UpdateUI rebuilds the text from TooltipTactic.Stat.
 */
using UnityEngine;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupTactic/UIPopupDialog_TacticStatInfo")]
	public class UIPopupDialog_TacticStatInfo : UIPopupDialog
	{
		[SerializeField] private UILabel _Label_Title;
		[SerializeField] private UISprite _Sprite_BG;
		[SerializeField] private UISprite _Sprite_BG2;
		[SerializeField] private UISprite _Sprite_BG3;

		[SerializeField] private UILabel _Label_Stat_Name;
		[SerializeField] private UILabel _Label_Stat_Value;
		
		NetCommon.TacticInfo _Info = null;

		Vector2 _bgLocalSize;
		Vector2 _bgLineLocalSize;
		/// <summary>
		/// Pixel height per stat line, used to size the backgrounds.
		/// </summary>
		private const float _bgLineHeight = 29f;

		protected override void OnAwakeUI ()
		{
			_bgLocalSize.x = _Sprite_BG.width;
			_bgLocalSize.y = _Sprite_BG.height;
		}
		
		public void InitInfo(NetCommon.TacticInfo Info)
		{
			_Info = Info;
			
			UpdateUI();
		}
		public override void UpdateUI ()
		{
			CreateStatList();
		}

		private void CreateStatList()
		{
			System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder();
			System.Text.StringBuilder valueBuilder = new System.Text.StringBuilder();

			System.Collections.Generic.List<TooltipData> _GetStat = TooltipTactic.Stat(_Info, -1);
			for(int i = 0; i < _GetStat.Count; ++i)
			{
				TooltipData stat = _GetStat[i];
				nameBuilder.Append(Tooltip.GetStatName(stat.type));
				// A stat with displayValue false adds a name but no value text; the shared newline
				// still keeps both labels' rows aligned.
				if(stat.displayValue)
				{
					// NGUI color markup shows value1 followed by the green difference to one
					// decimal, e.g. 10 and 12.5 give "10[009900](+2.5)[-]".
					valueBuilder.Append(string.Format("{0}[009900](+{1:F1})[-]", stat.value1, stat.value2 - stat.value1));
					
				}

				// A newline goes only between lines, so neither label ends with an empty row.
				if(i+1 < _GetStat.Count)
				{
					nameBuilder.Append("\n");
					valueBuilder.Append("\n");
				}
			}
			_Label_Stat_Name.text = nameBuilder.ToString();
			_Label_Stat_Value.text = valueBuilder.ToString();

			UpdateBG(_GetStat.Count);
		}

		private void UpdateBG(int count)
		{
			// E.g. 4 stats make the sprites 116, 126 and 216 high.
			_Sprite_BG.height = (int)(count * _bgLineHeight);
			_Sprite_BG2.height = (int)(count * _bgLineHeight) + 10;
			_Sprite_BG3.height = (int)(count * _bgLineHeight) + 100;
		}
		
		public void OnButton_Ok() {
			Hide();
		}
	}
}
