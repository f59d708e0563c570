/*
 * Tests that ActionListToolTip copies each linked control's action ToolTipText into a ToolTip. The
 * copy follows text changes and new links. It is cleared when the action leaves the list or when
 * either end is detached or disposed.
 */
using System;
using System.Windows.Forms;
using Xunit;
using Action = JalveVex.Windows.Actions.Action;

namespace JalveVex.Windows.Actions.Tests
{
	public class ToolTipTests : ActionTestBase
	{
		[Fact]
		public void LinkedControlsGetTheirActionsToolTipText()
		{
			ToolTip toolTip=new ToolTip();
			ActionList list=new ActionList();
			Action action=NewAction(list,"&Open");
			action.ToolTipText="Opens";
			Button button=new Button();
			Button other=new Button();
			list.SetAction(button,action);
			ActionListToolTip sync=new ActionListToolTip();
			sync.ActionList=list;
			sync.ToolTip=toolTip;
			Assert.Equal("Opens",toolTip.GetToolTip(button));

			action.ToolTipText="Opens a file";
			list.SetAction(other,action);
			Assert.Equal("Opens a file",toolTip.GetToolTip(button));
			Assert.Equal("Opens a file",toolTip.GetToolTip(other));
			// Removing the action clears the control's tooltip, and adding it back restores the
			// current text.
			list.Actions.Remove(action);
			Assert.Equal("",toolTip.GetToolTip(button));
			list.Actions.Add(action);
			Assert.Equal("Opens a file",toolTip.GetToolTip(button));
			// Detaching the ToolTip clears it, and detaching the list clears every linked control.
			sync.ToolTip=null;
			Assert.Equal("",toolTip.GetToolTip(button));
			sync.ToolTip=toolTip;
			sync.ActionList=null;
			Assert.Equal("",toolTip.GetToolTip(other));

			sync.ActionList=list;
			// Disposing the list clears the tooltips, and disposing the ToolTip sets both of
			// sync's references to null.
			list.Dispose();
			Assert.Equal("",toolTip.GetToolTip(button));
			toolTip.Dispose();
			Assert.Null(sync.ToolTip);
			Assert.Null(sync.ActionList);
		}
	}
}
