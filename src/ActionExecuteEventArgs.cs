/*
 * Event data that pairs an action with the object passed as sender when it runs, both fixed at
 * construction.
 */
using System;

namespace JalveVex.Windows.Actions
{
	public class ActionExecuteEventArgs : EventArgs
	{
		private readonly Action _action;
		private readonly object _sender;
		
		internal ActionExecuteEventArgs(Action action, object sender)
		{
			_action=action;
			_sender=sender;
		}

		public Action Action
		{
			get 
			{
				return _action;
			}
		}
		public object Sender
		{
			get 
			{
				return _sender;
			}
		}
	}
}
