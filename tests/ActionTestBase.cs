/*
 * Shared helpers for the action tests. NewAction adds an action with the given text to a list and
 * subscribes RecordSender, which appends each e.Sender to senders in order. RecordSender is
 * virtual so that subclasses can react to a count. ShownForm shows a form holding the controls, so
 * that PerformClick on them takes effect.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Action = JalveVex.Windows.Actions.Action;

namespace JalveVex.Windows.Actions.Tests
{
	/// <summary>
	/// Records the sender of every Execute that the tests' actions run.
	/// </summary>
	public abstract class ActionTestBase
	{
		protected readonly ArrayList senders=new ArrayList();

		protected Action NewAction(ActionList list, string text)
		{
			Action action=new Action();
			action.Text=text;
			action.Execute+=new ActionExecuteEventHandler(RecordSender);
			list.Actions.Add(action);
			return action;
		}

		protected virtual void RecordSender(object sender, ActionExecuteEventArgs e)
		{
			senders.Add(e.Sender);
		}

		protected static Form ShownForm(params Control[] controls)
		{
			Form form=new Form();
			form.Controls.AddRange(controls);
			form.Show();
			return form;
		}
	}
}
