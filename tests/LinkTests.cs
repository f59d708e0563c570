/*
 * Tests how ActionList links different Windows Forms targets to an action: the state each target
 * shows, clicks that run the action, and unlinking. It also covers the shared
 * ActionCore.LinkFactory registry with custom link types. Tests that register a custom type remove
 * it in finally, because the factory is shared by every test.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Windows.Actions.Internals;
using Xunit;
using Action = JalveVex.Windows.Actions.Action;

namespace JalveVex.Windows.Actions.Tests
{
	public class LinkTests : ActionTestBase
	{
		[Fact]
		public void LinkedTargetsShowTheActionsStateAndRunItWhenClicked()
		{
			using(ActionList list=new ActionList())
			{
				Action action=NewAction(list,"&Open");
				action.ToolTipText="Opens";
				action.ImageIndex=1;
				Button button=new Button();
				button.ImageList=new ImageList();
				button.ImageList.Images.Add(new System.Drawing.Bitmap(1,1));
				// Two images keep index 1 within the list, so the button holds ImageIndex 1.
				button.ImageList.Images.Add(new System.Drawing.Bitmap(1,1));
				TextBox textBox=new TextBox();
				textBox.Text="own";
				CheckBox checkBox=new CheckBox();
				ClickableToolBar toolBar=new ClickableToolBar();
				ToolBarButton toolButton=new ToolBarButton();
				toolBar.Buttons.Add(toolButton);
				MenuItem menuItem=new MenuItem();
				object[] targets=new object[] {button,textBox,checkBox,toolButton,menuItem};
				using(Form form=ShownForm(button,textBox,checkBox,toolBar))
				{
					foreach(object target in targets)
					{
						list.SetAction(target,action);
					}
					// The button and menu item take the action's text, the text box keeps its own,
					// the CheckBox loses AutoCheck, and the toolbar button shows only the tooltip
					// because NoToolText is on by default.
					Assert.Equal("&Open",button.Text);
					Assert.Equal(1,button.ImageIndex);
					Assert.Equal(1,toolButton.ImageIndex);
					Assert.Equal("own",textBox.Text);
					Assert.False(checkBox.AutoCheck);
					Assert.Equal("",toolButton.Text);
					Assert.Equal("Opens",toolButton.ToolTipText);
					Assert.Equal("&Open",menuItem.Text);
					Assert.Same(action,list.GetAction(menuItem));
					// Linked objects come back in the order they were linked.
					Assert.Equal(targets,action.GetLinkedObjects());

					action.AppearanceOptions=ActionAppearanceOptions.None;
					action.Checked=true;
					action.Visible=false;
					// With NoToolText cleared, the toolbar button shows the text.
					Assert.Equal("&Open",toolButton.Text);
					Assert.True(toolButton.Pushed&&checkBox.Checked&&menuItem.Checked);
					Assert.False(button.Visible||toolButton.Visible||menuItem.Visible);
					action.Visible=true;
					action.Enabled=false;
					Assert.False(button.Enabled||toolButton.Enabled||menuItem.Enabled);
					action.Enabled=true;

					button.PerformClick();
					menuItem.PerformClick();
					toolBar.Click(toolButton);
					// Each click records the clicked target as the sender.
					Assert.Equal(new object[] {button,menuItem,toolButton},senders.ToArray());

					// Unlinking the button and disposing the text box remove both links, so the
					// later click adds nothing and the count stays at 3.
					list.SetAction(button,null);
					textBox.Dispose();
					button.PerformClick();
					Assert.Null(list.GetAction(button));
					Assert.False(action.IsLinkedTo(textBox));
					Assert.Equal(3,senders.Count);
					// A ToolBarButton is a component, not a Control, yet the list can still extend
					// it; a string cannot be extended.
					Assert.True(((IExtenderProvider)list).CanExtend(toolButton));
					Assert.False(((IExtenderProvider)list).CanExtend("text"));
				}
			}
		}

		/// <summary>
		/// A ToolBar whose button clicks a test can make.
		/// </summary>
		private class ClickableToolBar : ToolBar
		{
			public void Click(ToolBarButton button)
			{
				// OnButtonClick is protected, so this wrapper lets the test raise a click.
				OnButtonClick(new ToolBarButtonClickEventArgs(button));
			}
		}

		[Fact]
		public void RegisteredLinkTypeIsUsedUntilThatSameMappingIsUnregistered()
		{
			ActionLinkFactory factory=ActionCore.LinkFactory;
			using(ActionList list=new ActionList())
			{
				Action action=NewAction(list,"&Open");
				Label label=new Label();
				factory.RegisterActionLink(typeof(Label),typeof(TagLink));
				try
				{
					list.SetAction(label,action);
					// No Label-to-ControlActionLink mapping was registered, so this unregister
					// leaves the TagLink mapping in force, and relinking uses TagLink: the text
					// goes to Tag and Text stays empty.
					factory.UnregisterActionLink(typeof(Label),typeof(ControlActionLink));
					list.SetAction(label,null);
					list.SetAction(label,action);
					Assert.Equal("&Open",label.Tag);
					Assert.Equal("",label.Text);
					Assert.True(factory.IsLinkableTo(label));
					Assert.False(factory.IsLinkableTo(new object()));

					ActionLink link=TagLink.Last;
					list.SetAction(label,null);
					ObjectDisposedException error=null;
					try
					{
						// After unlinking, the link's Target throws ObjectDisposedException.
						link.Target.ToString();
					}
					catch(ObjectDisposedException e)
					{
						error=e;
					}
					Assert.NotNull(error);
				}
				finally
				{
					factory.UnregisterActionLink(typeof(Label),typeof(TagLink));
				}
				// With TagLink removed, the Label falls back to the Control mapping and shows the
				// text.
				list.SetAction(label,action);
				Assert.Equal("&Open",label.Text);
			}
		}

		public class TagLink : ActionLink
		{
			/// <summary>
			/// The most recently constructed TagLink, which lets the test reach the link the
			/// factory created.
			/// </summary>
			public static TagLink Last;

			protected TagLink(object target, Action action):base(target,action)
			{
				Last=this;
			}

			protected override void UpdateTarget()
			{
				((Label)Target).Tag=Action.Text;
			}
		}

		[Fact]
		public void LazyLinkPostsItsExecutionInsteadOfRunningIt()
		{
			// Every Button linked while this mapping is registered gets a LazyLink.
			ActionCore.LinkFactory.RegisterActionLink(typeof(Button),typeof(LazyLink));
			try
			{
				using(ActionList list=new ActionList())
				{
					Button button=new Button();
					using(Form form=ShownForm(button))
					{
						list.SetAction(button,NewAction(list,"Later"));
						button.PerformClick();
						// Even after DoEvents pumps the queue, no Execute has been recorded.
						Application.DoEvents();
						Assert.Empty(senders);
					}
				}
			}
			finally
			{
				ActionCore.LinkFactory.UnregisterActionLink(typeof(Button),typeof(LazyLink));
			}
		}

		public class LazyLink : ControlActionLink
		{
			protected LazyLink(Control control, Action action):base(control,action)
			{
			}

			/// <summary>
			/// Returning true marks every execution of this link as lazy.
			/// </summary>
			protected override bool IsLazyExecutionRequired()
			{
				return true;
			}
		}
	}
}
