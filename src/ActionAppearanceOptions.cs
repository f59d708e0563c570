using System;
using System.ComponentModel;

namespace JalveVex.Windows.Actions
{
	/// <summary>
	/// Determines action appearance states.
	/// </summary>
	[Flags, TypeConverter(typeof(JalveVex.Core.FlagsEnumConverter))]
	public enum ActionAppearanceOptions
	{
		/// <summary>
		/// No options set.
		/// </summary>
		[Description("No options set.")]
		None = 0,
		/// <summary>
		/// Separate new actions group from previous one.
		/// </summary>
		[Description("Separate new actions group from previous one.")]
		NewGroup = 1 << 1,
		/// <summary>
		/// Do not provide Text for tool buttons and other tool controls.
		/// </summary>
		[Description("Do not provide Text for tool buttons and other tool controls.")]
		NoToolText = 1 << 0,
		/// <summary>
		/// Do not provide Shortcut for menu items and other components.
		/// </summary>
		[Description("Do not provide Shortcut for menu items and other components.")]
		HideShortcut = 1 << 2
	}
}
