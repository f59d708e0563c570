/*
 * Immutable payload for the ActionList.ActionChanged handlers, naming the changed action and the
 * kind of change; only this assembly can construct one.
 */
using System;


namespace JalveVex.Windows.Actions
{
	public class ActionChangedEventArgs
	{
		private readonly Action				_action;
		private readonly ActionChangingType _changingType;

		internal ActionChangedEventArgs(Action action, ActionChangingType changingType)
		{
			this._action			= action;
			this._changingType		= changingType;
		}

		public Action Action
		{
			get
			{
				return this._action;
			}
		}

		public ActionChangingType ChangingType
		{
			get
			{
				return this._changingType;
			}
		}
	}
}
