/*
 * Binds a WinForms MenuItem to an action. A click goes through OnClick to OnExecute, and
 * UpdateComponent copies the text, the GetEnabled result, visibility and check mark onto the item.
 */
namespace JalveVex.Windows.Actions.Internals
{
	/// <summary>
	/// Summary description for MenuItemActionLink.
	/// </summary>
	public class MenuItemActionLink : ComponentActionLink
	{
		protected MenuItemActionLink(System.Windows.Forms.MenuItem menuItem, Action action): base(menuItem, action)
		{
			this.MenuItem.Click					+= new System.EventHandler(this.MenuItemClick);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				{
				// The Click handler is detached on disposal so the menu item stops calling into
				// this link.
				this.MenuItem.Click				-= new System.EventHandler(this.MenuItemClick);
				}
			base.Dispose(disposing);
		}

		private void MenuItemClick(object sender, System.EventArgs e)
		{
			this.OnClick();
		}

		/// <summary>
		/// Virtual hook between the click and OnExecute.
		/// </summary>
		protected virtual void OnClick()
		{
			this.OnExecute();
		}

		protected override void UpdateComponent()
		{
			this.MenuItem.Text					= this.Action.Text;
			this.MenuItem.Enabled				= this.Action.GetEnabled();
			this.MenuItem.Visible				= this.Action.Visible;
			this.MenuItem.Checked				= this.Action.Checked;
			
			// The shortcut is copied only when the item is sited in design mode and HideShortcut
			// is not set; the Keys value is cast to the MenuItem Shortcut enum.
			if (this.MenuItem.Site != null && this.MenuItem.Site.DesignMode && (this.Action.AppearanceOptions & ActionAppearanceOptions.HideShortcut) != ActionAppearanceOptions.HideShortcut)
				{
				this.MenuItem.Shortcut			= (System.Windows.Forms.Shortcut) this.Action.Shortcut.Keys;
				}
		}
	
		public System.Windows.Forms.MenuItem	MenuItem
		{
			get
			{
				return (System.Windows.Forms.MenuItem) this.Target;
			}
		}
	}
}
