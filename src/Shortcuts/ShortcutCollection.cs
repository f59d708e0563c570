/*
 * A list of Shortcut built on CollectionBase. Add appends and returns the new index. GetEnumerator
 * hides the base method, so foreach over a ShortcutCollection variable yields typed Shortcut
 * values.
 */
using System;
using System.Collections;

namespace JalveVex.Windows.Shortcuts
{
	public sealed class ShortcutCollection : CollectionBase
	{
		public int Add(Shortcut value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Because this hides rather than overrides the base method, code that holds the collection
		/// as IEnumerable still gets the untyped enumerator.
		/// </summary>
		new public ShortcutEnumerator GetEnumerator()
		{
			return new ShortcutEnumerator(this);
		}

		/// <summary>
		/// Typed enumerator, so foreach yields Shortcut without casts.
		/// </summary>
		public sealed class ShortcutEnumerator : IEnumerator
		{
			private readonly IEnumerator i;
			
			internal ShortcutEnumerator(IEnumerable source)
			{
				i=source.GetEnumerator();
			}
			public bool MoveNext()
			{
				return i.MoveNext();
			}
			public void Reset()
			{
				i.Reset();
			}
			public Shortcut Current
			{
				get
				{
					return (Shortcut)i.Current;
				}
			}
			object IEnumerator.Current
			{
				get { return i.Current; }
			}
		}
	}
}
