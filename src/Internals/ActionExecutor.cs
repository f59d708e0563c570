/*
 * Runs an ActionLink's Execute either at once or later. For a lazy run, the link is stored in
 * _executionHash under its hash code, and ActionCore.ActionMessage is posted with that code. When
 * PerformLazyLinkExecute receives the code, it runs the link only if the link is still stored.
 * ActionLinkDisposed drops the entry, so a message that arrives later finds nothing.
 */
using System;
using System.ComponentModel.Design;

namespace JalveVex.Windows.Actions.Internals
{
	internal sealed class ActionExecutor
	{
		private readonly System.Collections.Hashtable _executionHash = new System.Collections.Hashtable();

		internal ActionExecutor(){}

		public void ActionLinkDisposed(ActionLink link)
		{
			UnregisterForLazyExecution(link);
		}

		public void ExecuteLink(ActionLink link,bool lazy)
		{
			if(lazy)
			{
				RegisterForLazyExecution(link);
				return;
			}
			link.PerformExecute();
		}

		public void PerformLazyLinkExecute(int hashCode)
		{
			//Перестрахуемся
			ActionLink link=(ActionLink)_executionHash[hashCode];
			if(link!=null)
			{
				link.PerformExecute();
			}
		}

		private void RegisterForLazyExecution(ActionLink link)
		{
			// A later registration with the same hash code replaces the earlier entry.
			_executionHash[link.GetHashCode()]=link;
			ActionCore.PostMessage(System.IntPtr.Zero,ActionCore.ActionMessage,new System.IntPtr(link.GetHashCode()),System.IntPtr.Zero);
		}

		private void UnregisterForLazyExecution(ActionLink link)
		{
			_executionHash.Remove(link.GetHashCode());
		}
	}
}
