using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace JalveVex.Windows.Actions
{
	/// <summary>
	/// This tool allows to sync a tool tip text with an action list.
	/// Tool controls will get their tip text from actions with same name.
	/// </summary>
	public class ActionListToolTip : Component
	{
		private ActionChangedEventHandler _actionChangedHandler;
		private ActionList _actionList;
		private EventHandler _actionListDisposedHandler;
		private ToolTip _toolTip;
		private EventHandler _toolTipDisposedHandler;
		private Container components = null;

		/// <summary>
		/// Default ctor of the component.
		/// </summary>
		public ActionListToolTip()
		{
			InitializeComponent();
			AfterConstruction();
		}
		/// <summary>
		/// Alt ctor of the component.
		/// </summary>
		public ActionListToolTip(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			AfterConstruction();
		}
		private void ActionChanged(object sender, ActionChangedEventArgs e)
		{
			// A removed action clears its tip text; an added or modified action sets it.
			SyncToolTipAction(e.Action, e.ChangingType != ActionChangingType.Removed);
		}
		private void ActionListDisposed(object sender, EventArgs e)
		{
			// Going through the property detaches handlers, so the disposed list is released.
			ActionList = null;
		}
		private void AfterConstruction()
		{
			// Handler instances are kept in fields so the same delegates can be detached later
			// with -=.
			_actionListDisposedHandler = new EventHandler(ActionListDisposed);
			_toolTipDisposedHandler = new EventHandler(ToolTipDisposed);
			_actionChangedHandler = new ActionChangedEventHandler(ActionChanged);
		}
		private void InitializeComponent()
		{
			components = new Container();
		}
		internal void SyncToolTipAction(Action action, bool setText)
		{
			// With no tooltip assigned, changes are ignored; a later ToolTip assignment resyncs
			// every action.
			if (_toolTip != null)
				action.UpdateToolTip(_toolTip, setText);
		}
		internal void SyncToolTipAll(bool setText)
		{
			if (_toolTip != null && _actionList != null)
				_actionList.UpdateToolTip(_toolTip, setText);
		}
		private void ToolTipDisposed(object sender, EventArgs e)
		{
			ToolTip = null;
		}
		/// <summary>
		/// Gets or sets action list to sync from.
		/// </summary>
		[Description("ActionList to be used with ToolTip property.")]
		public ActionList ActionList
		{
			get { return _actionList; }
			set
			{
				if (_actionList != value)
				{
					// Before switching lists, tips from the old list are cleared and both handlers
					// detached, so a disposed or replaced list no longer drives this tooltip.
					if (_actionList != null)
					{
						SyncToolTipAll(false);
						_actionList.Disposed -=_actionListDisposedHandler;
						_actionList.ActionChanged -= _actionChangedHandler;
					}
					_actionList = value;
					// Handlers are attached before the full sync, so changes made to the new list
					// from now on are also reflected in the tips.
					if (_actionList != null)
					{
						_actionList.ActionChanged += _actionChangedHandler;
						_actionList.Disposed +=_actionListDisposedHandler;
						SyncToolTipAll(true);
					}
					
				}
			}
		}
		/// <summary>
		/// Gets or sets tooltip component.
		/// </summary>
		[Description("ToolTip to be updated by ActionList property.")]
		public ToolTip ToolTip
		{
			get { return _toolTip; }
			set
			{
				if (_toolTip != value)
				{
					// Old tips are cleared before the tooltip is replaced, because after the swap
					// the old tooltip can no longer be reached.
					if (_toolTip != null)
					{
						SyncToolTipAll(false);
						_toolTip.Disposed -= _toolTipDisposedHandler;
					}
					_toolTip = value;
					if (_toolTip != null)
					{
						_toolTip.Disposed += _toolTipDisposedHandler;
						SyncToolTipAll(true);
					}
					
				}
			}
		}
	}
}
