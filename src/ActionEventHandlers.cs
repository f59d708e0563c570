using System;

namespace JalveVex.Windows.Actions
{
	/// <summary>
	/// Represents the method that will handle the ActionUpdate event of an Action.
	/// </summary>
	public delegate void ActionUpdateEventHandler(object sender, ActionUpdateEventArgs e);
	/// <summary>
	/// Represents the method that will handle the ActionExecute event of an Action.
	/// </summary>
	public delegate void ActionExecuteEventHandler(object sender, ActionExecuteEventArgs e);
	/// <summary>
	/// Represents the method that will handle the ActionChanged event of an ActionList.
	/// </summary>
	public delegate void ActionChangedEventHandler(object sender, ActionChangedEventArgs e);
}
