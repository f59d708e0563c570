/*
 * Maps Windows Forms target types to the ActionLink types that link them, in the shared
 * ActionCore.LinkFactory. The mappings run in the constructor, so they take effect as soon as an
 * instance is created. LinkTests shows that a Label, which has no entry of its own, is linked
 * through the Control mapping.
 */
using System;

namespace JalveVex.Windows.Actions.Internals
{
	internal sealed class StandardActionLinkRegistrar
	{
		public StandardActionLinkRegistrar()
		{
			ActionCore.LinkFactory.RegisterActionLink(typeof(System.Windows.Forms.Control),typeof(ControlActionLink));
			ActionCore.LinkFactory.RegisterActionLink(typeof(System.Windows.Forms.TextBoxBase),typeof(TextControlActionLink));
			ActionCore.LinkFactory.RegisterActionLink(typeof(System.Windows.Forms.ButtonBase),typeof(ButtonBaseActionLink));
			ActionCore.LinkFactory.RegisterActionLink(typeof(System.Windows.Forms.CheckBox),typeof(CheckBoxActionLink));
			ActionCore.LinkFactory.RegisterActionLink(typeof(System.Windows.Forms.RadioButton),typeof(RadioButtonActionLink));
			ActionCore.LinkFactory.RegisterActionLink(typeof(System.Windows.Forms.MenuItem),typeof(MenuItemActionLink));
			ActionCore.LinkFactory.RegisterActionLink(typeof(System.Windows.Forms.ToolBarButton),typeof(ToolBarButtonActionLink));
		}
	}
}
