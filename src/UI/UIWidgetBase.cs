/*
 * Widget base whose IdExist property always reports false.
 */
using UnityEngine;

namespace UI
{
	public abstract class UIWidgetBase : UIBase 
	{
		protected override bool IdExist
		{
			get { return false; }
		}
	}
}
