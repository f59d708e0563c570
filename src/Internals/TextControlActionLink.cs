/*
 * Links a control to an action, overriding IsTextLinked to return false for every control.
 */
using System;
using System.Windows.Forms;


namespace JalveVex.Windows.Actions.Internals
{
	/// <summary>
	/// Summary description for TextControlActionLink.
	/// </summary>
	public class TextControlActionLink : ControlActionLink
	{
		protected TextControlActionLink(Control control, Action action): base(control, action)
		{
		}

		protected override bool IsTextLinked()
		{
			return false;
		}
	}
}
