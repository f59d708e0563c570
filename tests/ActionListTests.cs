using System;
using System.Windows.Forms;
using Xunit;
using Action = JalveVex.Windows.Actions.Action;

namespace JalveVex.Windows.Actions.Tests
{
	public class ActionListTests
	{
		[Fact]
		public void ExecuteActionRunsHandlersWithActionAndSender()
		{
			using(ActionList list=new ActionList())
			{
				Action action=new Action();
				list.Actions.Add(action);
				ActionExecuteEventArgs seen=null;
				action.Execute+=delegate(object sender, ActionExecuteEventArgs e) { seen=e; };

				action.ExecuteAction("sender");

				Assert.True(list.Actions.Contains(action));
				Assert.Same(action,seen.Action);
				Assert.Equal("sender",seen.Sender);
			}
		}
	}
}
