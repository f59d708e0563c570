/*
 * Holds no members except a private constructor, so it cannot be instantiated.
 */
namespace JalveVex.Windows.Actions.Internals
{
	public sealed class NamespaceDoc
	{
		private NamespaceDoc(){}
	}
}
