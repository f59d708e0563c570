/*
 * Keeps the registered action lists and drives them from the WinForms message loop. The first
 * registration hooks Application.Idle and a message filter. Idle runs every list's update pass.
 * Key-down messages go to the lists' shortcut tests, and ActionCore.ActionMessage messages go to
 * the executor. Removing the last list unhooks both and disposes the ActionCore globals.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using JalveVex.Core;


namespace JalveVex.Windows.Actions.Internals
{
	/// <summary>
	/// Summary description for ActionListManager.
	/// </summary>
	internal sealed class ActionListManager: DisposableBase, IMessageFilter
	{
		private const int			WM_KEYDOWN	= 0x0100;
		private const int			WM_SYSKEYDOWN	= 0x0104;

		private readonly ArrayList	_actionLists = new ArrayList();

		internal ActionListManager()
		{
		}
		
		protected override void Dispose(bool disposing) 
		{
			// Unhooks only if something was hooked, then disposes each remaining list.
			if (disposing)
				{
				if (this._actionLists.Count > 0)
					{
					this.Unhook();
					}

				foreach (ActionList actionList in this._actionLists)
					{
					actionList.Dispose();
					}
				}
		}

		private void Hook()
		{
			Application.Idle			+= new EventHandler(this.OnIdle);
			Application.AddMessageFilter(this);
		}

		private void OnIdle(object sender, EventArgs e)
		{
			// Idle events arriving after disposal are ignored.
			if (this.DisposableState == DisposableState.Alive)
				{
				this.UpdateActionLists();
				}
		}

		public void RegisterActionList(ActionList value)
		{
			this.CheckDisposed(this.GetType().Name);
			
			// Hooks only on the transition from zero lists to one, so the filter and the idle
			// handler are added once.
			bool doHook			= (this._actionLists.Count == 0);

			this._actionLists.Add(value);

			if (doHook)
				{
				this.Hook();
				}
		}

		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			bool handled			= false;
			
			if (this.DisposableState == DisposableState.Alive)
				{
				// Keys held with Alt come as WM_SYSKEYDOWN.
				if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
					{
					foreach (ActionList actionList in this._actionLists)
						{
						// The key code from WParam is combined with the modifiers held now; for
						// example, Ctrl+S gives Keys.S | Keys.Control.
						Keys shortcut	= (Keys) m.WParam.ToInt32() | Control.ModifierKeys;

						actionList.TestShortcut(shortcut, ref handled);

						if (handled)
							{
							// Returning true below stops the message from reaching the focused
							// control.
							m.Result	= IntPtr.Zero;
							break;
							}
						}
					}
				else if (m.Msg == ActionCore.ActionMessage)
					{
					// WParam carries the hash code of the link queued in the executor.
					int hashCode	= (int) m.WParam;
					
					ActionCore.Executor.PerformLazyLinkExecute(hashCode);
					handled			= true;
					}
				}

			return handled;
		}

		private void Unhook()
		{
			Application.Idle			-= new EventHandler(this.OnIdle);
			Application.RemoveMessageFilter(this);
		}
		
		public void UnregisterActionList(ActionList value)
		{
			this.CheckDisposed(this.GetType().Name);
			
			// Captured before removal, so removing from an already empty list does not unhook or
			// dispose globals a second time.
			bool doUnhook	= this._actionLists.Count > 0;

			this._actionLists.Remove(value);

			if (this._actionLists.Count == 0)
				{
				if (doUnhook)
					{
					this.Unhook();
					ActionCore.DisposeGlobals();
					}
				}
		}

		internal void UpdateActionLists()
		{
			foreach (ActionList actionList in this._actionLists)
				{
				actionList.UpdateActions();
				}
		}
	}
}
