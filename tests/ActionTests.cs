/*
 * Tests Action behaviour: radio-style groups limited to one container, batched change notification
 * between BeginInit and EndInit, mnemonic removal, and ToString. Grouped and CountingAction supply
 * grouped actions and a count of state-change notifications.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Windows.Actions.Internals;
using Xunit;
using Action = JalveVex.Windows.Actions.Action;

namespace JalveVex.Windows.Actions.Tests
{
	public class ActionTests : ActionTestBase
	{
		/// <summary>
		/// Each call uses the given container, so actions from different containers do not form a
		/// group.
		/// </summary>
		private Action Grouped(IContainer container, ActionList list)
		{
			Action action=new Action(container);
			action.GroupIndex=1;
			action.Execute+=new ActionExecuteEventHandler(RecordSender);
			list.Actions.Add(action);
			return action;
		}

		[Fact]
		public void CheckingAGroupedActionUnchecksItsSiblingsInTheSameContainer()
		{
			using(ActionList list=new ActionList())
			{
				Container container=new Container();
				Action left=Grouped(container,list);
				Action right=Grouped(container,list);
				Action elsewhere=Grouped(new Container(),list);
				RadioButton leftButton=new RadioButton();
				MenuItem leftItem=new MenuItem();
				list.SetAction(leftButton,left);
				list.SetAction(leftItem,left);
				// Setting GroupIndex alone turns AutoCheck on.
				Assert.True(left.AutoCheck);

				left.ExecuteAction();
				// elsewhere is in another container, so checking it leaves left checked.
				elsewhere.Checked=true;
				Assert.True(leftButton.Checked&&leftItem.Checked);
				// The RadioButton's own AutoCheck is off, so only the action changes its check
				// state.
				Assert.False(leftButton.AutoCheck);

				// Checking right unchecks left and both of left's targets, while elsewhere stays
				// checked.
				right.Checked=true;
				Assert.False(left.Checked||leftButton.Checked||leftItem.Checked);
				Assert.True(elsewhere.Checked);
			}
		}

		[Fact]
		public void ChangesBetweenBeginInitAndEndInitReachTheTargetsOnce()
		{
			using(ActionList list=new ActionList())
			{
				CountingAction action=new CountingAction();
				list.Actions.Add(action);
				Button button=new Button();
				list.SetAction(button,action);
				int changes=action.Changes;

				((ISupportInitialize)action).BeginInit();
				action.Text="&Open";
				action.Visible=false;
				// While initialising, the button has not yet received the new text.
				Assert.Equal("",button.Text);
				((ISupportInitialize)action).EndInit();
				// Two property changes produce exactly one notification at EndInit.
				Assert.Equal(changes+1,action.Changes);
				Assert.Equal("&Open",button.Text);

				((ISupportInitialize)action).BeginInit();
				((ISupportInitialize)action).EndInit();
				// ShutUp(true) holds the change back, and ForgetChangeEvent reports it as pending
				// and discards it, so the count stays the same and the button keeps "&Open".
				Assert.True(action.ChangeQuietly("&Save"));
				Assert.Equal(changes+1,action.Changes);
				Assert.Equal("&Open",button.Text);
			}
		}

		/// <summary>
		/// Counts every OnStateChanged call before passing it on.
		/// </summary>
		public class CountingAction : Action
		{
			public int Changes;

			protected override void OnStateChanged()
			{
				Changes++;
				base.OnStateChanged();
			}

			public bool ChangeQuietly(string text)
			{
				ShutUp(true);
				Text=text;
				bool pending=ForgetChangeEvent();
				ShutUp(false);
				return pending;
			}
		}

		[Fact]
		public void TextDropsMnemonicsAndToStringShowsTheMarkedProperties()
		{
			Action action=new Action();
			// Input and expected pairs: "&&" becomes "&", while a single trailing "&" is kept.
			string[] cases=new string[] {"&Open","Open","Save && &Exit","Save && Exit","Open","Open","Open&","Open&"};
			for(int i=0;i<cases.Length;i+=2)
			{
				action.Text=cases[i];
				Assert.Equal(cases[i+1],action.GetTextWithoutMnemonics());
			}

			action.Text="&Open";
			Assert.Equal("Action (Text=&Open, Checked=False, Enabled=True, Visible=True)",action.ToString());
			// ActionConverter gives the same text as ToString.
			Assert.Equal(action.ToString(),new ActionConverter().ConvertToString(action));
		}
	}
}
