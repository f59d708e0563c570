/*
 * Links for Windows Forms controls: a click runs the action, and each refresh copies the action's
 * text, enabled state and visibility onto the control. The button subclass also copies the image
 * index, and the check box subclass also copies the checked state.
 */
using System;
using System.Windows.Forms;

namespace JalveVex.Windows.Actions.Internals
{
	public class ControlActionLink : ComponentActionLink
	{
		protected ControlActionLink(Control control,Action action):base(control,action)
		{
			Control.Click+=new EventHandler(ControlClick);
		}

		private void ControlClick(object sender, System.EventArgs e)
		{
			OnClick();
		}
	
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				Control.Click-=new EventHandler(ControlClick);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Subclasses return false to leave the control's text untouched on refresh.
		/// </summary>
		protected virtual bool IsTextLinked()
		{
			return true;
		}

		protected virtual void OnClick()
		{
			OnExecute();
		}

		protected override void UpdateComponent()
		{
			if(IsTextLinked())
			{
				Control.Text=Action.Text;
			}
			Control.Enabled=Action.GetEnabled();
			Control.Visible=Action.Visible;
		}

		public Control Control
		{
			get 
			{
				return (Control)Target;
			}
		}
	}

	public class ButtonBaseActionLink: ControlActionLink
	{
		protected ButtonBaseActionLink(ButtonBase customButton,Action action):base(customButton,action)
		{
		}

		protected override void UpdateComponent()
		{
			base.UpdateComponent ();
			CustomButton.ImageIndex=Action.ImageIndex;
		}

		internal ButtonBase CustomButton
		{
			get 
			{
				return (ButtonBase)Target;
			}
		}

	}

	public class CheckBoxActionLink: ButtonBaseActionLink
	{
		protected CheckBoxActionLink(CheckBox checkBox,Action action):base(checkBox,action)
		{
		}

		protected override void UpdateComponent()
		{
			base.UpdateComponent();
			// With AutoCheck off, a click cannot toggle the box on its own, so its checked state
			// follows only the action.
			CheckBox.AutoCheck=false; 
			CheckBox.Checked=Action.Checked; 

		}

		public CheckBox CheckBox
		{
			get 
			{
				return (CheckBox)Target;
			}
		}
	}
}
