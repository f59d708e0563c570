using System;

namespace JalveVex.Windows.Actions
{
	/// <summary>
	/// Specifies the kind of change made to an action in an ActionList.
	/// </summary>
	public enum ActionChangingType
	{
		/// <summary>
		/// Only Removed makes the tooltip sync clear text; Added and Modified both set it.
		/// </summary>
		Added,
		Modified,
		Removed
	}
}
