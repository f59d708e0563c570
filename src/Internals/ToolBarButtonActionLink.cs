/*
 * Links a toolbar button to an action. It listens to the parent toolbar's ButtonClick event, and
 * on each refresh copies text, enabled, visible, image, pushed state and tooltip from the action.
 * The button needs a parent when the link is created.
 */
using System;
using System.Windows.Forms;

namespace JalveVex.Windows.Actions.Internals
{
	public class ToolBarButtonActionLink : ComponentActionLink
	{
		protected ToolBarButtonActionLink(ToolBarButton toolBarButton,Action action):base(toolBarButton,action)
		{
			ToolBarButton.Parent.ButtonClick+=new ToolBarButtonClickEventHandler(ToolBarButtonClick);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing&&ToolBarButton.Parent!=null)
			{
				ToolBarButton.Parent.ButtonClick-=new ToolBarButtonClickEventHandler(ToolBarButtonClick);
			}
			base.Dispose (disposing);
		}

		protected virtual void OnClick()
		{
			OnExecute();
		}

 

		private void ToolBarButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// The toolbar raises one event for all of its buttons, so only clicks on this link's
			// button run the action.
			if(e.Button==ToolBarButton)
			{
				OnClick();
			}
		}

		protected override void UpdateComponent()
		{
			// With the NoToolText flag set, the button shows no caption at all.
			if((Action.AppearanceOptions&ActionAppearanceOptions.NoToolText)==ActionAppearanceOptions.NoToolText)
			{
				ToolBarButton.Text=string.Empty;
			}
			else
			{
				ToolBarButton.Text=Action.Text;
			}
			ToolBarButton.Enabled=Action.GetEnabled();
			ToolBarButton.Visible=Action.Visible;
			ToolBarButton.ImageIndex=Action.ImageIndex;
			ToolBarButton.Pushed=Action.Checked;
			ToolBarButton.ToolTipText=Action.ToolTipText;
		}

		public ToolBarButton ToolBarButton
		{
			get 
			{
				return (ToolBarButton)Target;
			}
		}
	}
}
