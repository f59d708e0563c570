/*
 * Links a RadioButton to an action, applying the action's check state after the base button
 * update.
 */
namespace JalveVex.Windows.Actions.Internals
{
	/// <summary>
	/// Summary description for RadioButtonActionLink.
	/// </summary>
	public class RadioButtonActionLink : ButtonBaseActionLink
	{
		protected RadioButtonActionLink(System.Windows.Forms.RadioButton radioButton, Action action): base(radioButton, action)
		{
		}

		protected override void UpdateComponent()
		{
			base.UpdateComponent();

			// AutoCheck is turned off so the button never changes state by itself; Checked comes
			// only from the action.
			RadioButton.AutoCheck					= false;
			RadioButton.Checked						= this.Action.Checked;
		}

		public System.Windows.Forms.RadioButton	RadioButton
		{
			get
			{
				return (System.Windows.Forms.RadioButton)Target;
			}
		}
	}
}
