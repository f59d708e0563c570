/*
 * Tests ActionList through real Windows Forms events: executing an action, the idle update pass,
 * keyboard shortcuts pressed in a running form, shortcut matching with TestShortcut, and disposal.
 * Actions made with NewAction record each Execute sender in senders. RecordSender is overridden so
 * the key-press test can close its form after the third recorded sender.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;
using Action = JalveVex.Windows.Actions.Action;
using Shortcut = JalveVex.Windows.Shortcuts.Shortcut;

namespace JalveVex.Windows.Actions.Tests
{
	public class ActionListTests : ActionTestBase
	{
		private Action _seen;
		/// <summary>
		/// Counts Update calls; _updatesBeforeList copies this count when the list's UpdateAction
		/// fires, showing the per-action pass ran first.
		/// </summary>
		private int _updates;
		private int _updatesBeforeList;
		private bool _disposed;
		/// <summary>
		/// Set only by the key-press test, so the other tests leave it null and RecordSender does
		/// not close anything for them.
		/// </summary>
		private Form _form;
		private Timer _timer;

		[Fact]
		public void ExecuteActionRunsHandlersWithActionAndSender()
		{
			using(ActionList list=new ActionList())
			{
				Action action=NewAction(list,"Bold");
				action.AutoCheck=true;
				action.Execute+=new ActionExecuteEventHandler(SeeAction);

				// The argument comes back as e.Sender, and AutoCheck turns Checked from false to
				// true.
				action.ExecuteAction("sender");

				Assert.True(list.Actions.Contains(action));
				Assert.Equal(new object[] {"sender"},senders.ToArray());
				Assert.Same(action,_seen);
				Assert.True(_seen.Checked);
				list.Actions.Remove(action);
				Assert.False(list.Actions.Contains(action));
			}
		}

		private void SeeAction(object sender, ActionExecuteEventArgs e)
		{
			_seen=e.Action;
		}

		[Fact]
		public void IdleRunsEveryUpdateThenTheListsUpdateAction()
		{
			using(ActionList list=new ActionList())
			using(Label label=new Label())
			{
				Action action=new Action();
				list.Actions.Add(action);
				list.SetAction(label,action);
				// The action has no Execute handler yet, and the linked label comes out disabled.
				Assert.False(label.Enabled);
				action.Update+=new ActionUpdateEventHandler(CountUpdate);
				list.UpdateAction+=new ActionUpdateEventHandler(SeeUpdatedAction);

				// One idle pass runs the action's Update once; the list's UpdateAction then sees a
				// count of 1 and this action.
				Application.RaiseIdle(EventArgs.Empty);
				Assert.Equal(1,_updates);
				Assert.Equal(1,_updatesBeforeList);
				Assert.Same(action,_seen);

				// Runs the same pass without an idle event, bringing the count to 2.
				ActionList.UpdateActionLists();
				Assert.Equal(2,_updates);
			}
		}

		private void CountUpdate(object sender, ActionUpdateEventArgs e)
		{
			_updates++;
		}

		private void SeeUpdatedAction(object sender, ActionUpdateEventArgs e)
		{
			_updatesBeforeList=_updates;
			_seen=e.Action;
		}

		[Fact]
		public void KeyPressInARunningProgramRunsTheShortcutsAction()
		{
			using(ActionList list=new ActionList())
			using(_form=new Form())
			{
				Action open=NewAction(list,"&Open");
				open.Shortcut.Keys=Keys.Control|Keys.O;
				Shortcut f3=new Shortcut();
				f3.Keys=Keys.F3;
				open.SecondaryShortcuts.Add(f3);
				Shortcut alt=new Shortcut();
				alt.Keys=Keys.Alt|Keys.O;
				open.SecondaryShortcuts.Add(alt);
				// Keys are sent from Shown, because the form needs a handle and focus to receive
				// them.
				_form.Shown+=new EventHandler(PressKeys);

				// Blocks until the form closes, either after the third Execute or when the timer
				// fires.
				Application.Run(_form);
				_timer.Dispose();

				// For a shortcut, the recorded sender is the Keys value that matched, in the order
				// pressed.
				Assert.Equal(new object[] {Keys.Control|Keys.O,Keys.F3,Keys.Alt|Keys.O},senders.ToArray());
			}
		}

		private void PressKeys(object sender, EventArgs e)
		{
			// The external key tool focuses the form's window, waits for the focus, then sends the
			// three keys.
			Process.Start("xdotool","windowfocus --sync "+_form.Handle.ToInt64()+" key ctrl+o F3 alt+o").WaitForExit();
			_timer=new Timer();
			// A 10-second fallback closes the form so the test cannot hang if no keys arrive.
			_timer.Interval=10000;
			_timer.Tick+=new EventHandler(CloseForm);
			_timer.Start();
		}

		protected override void RecordSender(object sender, ActionExecuteEventArgs e)
		{
			base.RecordSender(sender,e);
			if(_form!=null&&senders.Count==3)
			{
				_form.Close();
			}
		}

		private void CloseForm(object sender, EventArgs e)
		{
			_form.Close();
		}

		[Fact]
		public void TestShortcutRunsTheFirstEnabledMatchAndNeverAnEmptyShortcut()
		{
			using(ActionList list=new ActionList())
			{
				Action disabled=NewAction(list,"Disabled");
				Action save=NewAction(list,"Save");
				Action empty=NewAction(list,"Empty");
				disabled.Enabled=false;
				disabled.Shortcut.Keys=Keys.Control|Keys.S;
				save.Shortcut.Keys=Keys.Control|Keys.S;
				Shortcut f2=new Shortcut();
				f2.Keys=Keys.F2;
				save.SecondaryShortcuts.Add(f2);
				bool handled=true;

				// handled starts true; an unassigned key matches nothing, not even the empty
				// shortcut of the action called Empty, so handled becomes false.
				list.TestShortcut(Keys.None,ref handled);
				Assert.False(handled);
				// The disabled action also has Ctrl+S but is skipped, so only save runs.
				list.TestShortcut(Keys.Control|Keys.S,ref handled);
				Assert.True(handled);
				list.TestShortcut(Keys.F2,ref handled);
				Assert.Equal(new object[] {Keys.Control|Keys.S,Keys.F2},senders.ToArray());

				// After both resets, neither key matches any action.
				save.ResetShortcut();
				save.ResetSecondaryShortcuts();
				list.TestShortcut(Keys.Control|Keys.S,ref handled);
				Assert.False(handled);
				list.TestShortcut(Keys.F2,ref handled);
				Assert.False(handled);
			}
		}

		[Fact]
		public void DisposingTheLastListUnhooksAndALaterListStartsAfresh()
		{
			ActionList first=new ActionList();
			ActionList second=new ActionList();
			Action action=NewAction(first,"Open");
			action.Update+=new ActionUpdateEventHandler(CountUpdate);
			action.Disposed+=new EventHandler(SeeDisposed);
			Button button=new Button();
			Form form=ShownForm(button);
			first.SetAction(button,action);
			button.PerformClick();
			ImageList images=new ImageList();
			second.ImageList=images;

			// Disposing the ImageList clears it from the list that used it.
			images.Dispose();
			Assert.Null(second.ImageList);
			Application.RaiseIdle(EventArgs.Empty);
			Assert.Equal(1,_updates);

			// Disposing both lists disposes the action, removes its links, and stops the later
			// click from recording, so senders holds only the first button click.
			first.Dispose();
			second.Dispose();
			Assert.True(_disposed);
			Assert.Empty(action.GetLinkedObjects());
			button.PerformClick();
			form.Dispose();
			Assert.Equal(new object[] {button},senders.ToArray());

			using(ActionList later=new ActionList())
			{
				Action again=NewAction(later,"Again");
				again.Update+=new ActionUpdateEventHandler(CountUpdate);
				// The new list's idle pass adds exactly one update, to 2, so the disposed action's
				// handler no longer runs.
				Application.RaiseIdle(EventArgs.Empty);
				Assert.Equal(2,_updates);
			}
		}

		private void SeeDisposed(object sender, EventArgs e)
		{
			_disposed=true;
		}
	}
}
