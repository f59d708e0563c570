/*
 * Event data carrying only the action being updated, set once by the internal constructor.
 */
using System;

namespace JalveVex.Windows.Actions
{
	public class ActionUpdateEventArgs : EventArgs
	{
		private readonly Action _action;

		internal ActionUpdateEventArgs(Action action)
		{
			_action=action;
		}

		public Action Action
		{
			get 
			{
				return _action;
			}
		}
	}
}
