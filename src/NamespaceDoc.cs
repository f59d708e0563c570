/*
 * Empty sealed class whose private constructor stops other code creating it.
 */
namespace JalveVex.Windows.Actions
{
	public sealed class NamespaceDoc
	{
		private NamespaceDoc(){}
	}
}
